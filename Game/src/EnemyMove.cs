using UnityEngine;

public class EnemyMove
{
    public Vector3 start, end;
    public float jumpHeight;
    public float time, shootTime;
    public Vector3 jumpVel;
    public Vector3 jumpAcc;
    public string anim;
    public bool isIdle, isPhysics;
    public bool animMove;

    /// <summary>
    /// Picks a vertical launch speed and gravity so the peak reaches jumpHeight at time/2. Example:
    /// height 2, time 1 gives acc 16, vel 8. Time must be nonzero.
    /// </summary>
    public void CalcJump()
    {
        float acc = 8 * jumpHeight / (time * time);
        float vel = acc * time / 2;

        jumpVel = (end - start) / time + new Vector3(0, vel, 0);
        jumpAcc = new Vector3(0, -acc, 0);

        if (acc != 0)
        {
            isPhysics = true;
        }
    }

    public Vector3 GetPosition(float curTime)
    {
        Vector3 p = Vector3.Lerp(start, end, curTime / time);
        // The lerp already covers the straight-line rise, so only the launch speed and gravity are added here,
        // giving the peak set in CalcJump at time/2.
        float jump = (jumpVel.y - (end.y - start.y) / time) * curTime + 0.5f * jumpAcc.y * curTime * curTime;
        p.y += jump;
        return p;
    }
}
