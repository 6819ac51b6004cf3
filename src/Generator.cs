/*
 * Spawner that takes a meteor of its configured size from the LeanPool, places it at its own
 * position, rotates it to face its path and pushes it downward with one impulse. Awake finds
 * Game_Logic and Constants on the object named System, and Shoot needs both for the prefabs and
 * the speed curve. Game_Logic's random loop uses the curve-speed overload, and its volleys use the
 * fixed-speed one.
 */
using UnityEngine;
using Lean;
using DG.Tweening;

public class Generator : MonoBehaviour
{
    Game_Logic gameLogic;
    Constants constants;

    public MeteoritType meteoriteType;

    public float minX;
    public float maxX;

    /// <summary>
    /// When true, Shoot aims straight down instead of at a random X between minX and maxX.
    /// </summary>
    public bool ShootVertical;

    private GameObject meteor;

    private void OnDrawGizmos()
    {
        Gizmos.color = new Color(1, 0, 0, 0.5f);
        Gizmos.DrawSphere(transform.position, 0.5f);
    }

    public void Awake()
    {
        GameObject System = GameObject.Find("System");

        if (System != null)
        {
            if (gameLogic == null)
            {
                gameLogic = System.GetComponent<Game_Logic>();
            }

            if (constants == null)
            {
                constants = System.GetComponent<Constants>();
            }
        }
    }

    public void Shoot()
    {
        switch (meteoriteType)
        {
            case MeteoritType.small:
                meteor = LeanPool.Spawn((GameObject)gameLogic.SmallMeteorPrefab);
                break;
            case MeteoritType.middle:
                meteor = LeanPool.Spawn((GameObject)gameLogic.MiddleMeteorPrefab);
                break;
            case MeteoritType.big:
                meteor = LeanPool.Spawn((GameObject)gameLogic.BigMeteorPrefab);
                break;
        }

        Vector2 StartPosition = gameObject.transform.position;
        Vector2 EndPosition = Vector2.zero;

        if (ShootVertical == false)
        {
            EndPosition = new Vector2(Random.Range(minX, maxX), -5f);
        }
        else
        {
            EndPosition = new Vector2(StartPosition.x, -5f);
        }
        
        EndPosition -= StartPosition;

        // Atan2 gives the path angle in degrees; a straight-down path gives -90, so adding 90
        // leaves the meteor at rotation 0.
        float rotAngle = Mathf.Atan2(EndPosition.y, EndPosition.x) * 180.0f / Mathf.PI;
        meteor.transform.rotation = Quaternion.AngleAxis(rotAngle + 90.0f, Vector3.forward);

        meteor.transform.position = StartPosition;

        // The impulse is the start-to-target vector times the speed curve at the current run time,
        // divided by 10. A generator at y 5 aiming straight down has a vector of length 10, so a
        // curve value of 3 gives an impulse of magnitude 3.
        meteor.GetComponent<Rigidbody2D>().AddForce(EndPosition * constants.SpeedSmallMeteorite.Evaluate(GameData.CurrentTime) / 10f, ForceMode2D.Impulse);
    }

    /// <summary>
    /// Fixed-speed variant that always aims straight down; Speed multiplies the raw start-to-target
    /// vector with no division by 10.
    /// </summary>
    public void Shoot(float Speed)
    {
        switch (meteoriteType)
        {
            case MeteoritType.small:
                meteor = LeanPool.Spawn((GameObject)gameLogic.SmallMeteorPrefab);
                break;
            case MeteoritType.middle:
                meteor = LeanPool.Spawn((GameObject)gameLogic.MiddleMeteorPrefab);
                break;
            case MeteoritType.big:
                meteor = LeanPool.Spawn((GameObject)gameLogic.BigMeteorPrefab);
                break;
        }

        Vector2 StartPosition = gameObject.transform.position;  
        Vector2 EndPosition = new Vector2(StartPosition.x, -5f);

        EndPosition -= StartPosition;

        float rotAngle = Mathf.Atan2(EndPosition.y, EndPosition.x) * 180.0f / Mathf.PI;
        meteor.transform.rotation = Quaternion.AngleAxis(rotAngle + 90.0f, Vector3.forward);

        meteor.transform.position = StartPosition;

        meteor.GetComponent<Rigidbody2D>().AddForce(EndPosition * Speed, ForceMode2D.Impulse);
    }
}
