// Stand-in for Unity's Standard Assets (CrossPlatformInput, 2D character), not that library.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static bool GetButtonDown(string name) => Input.GetButtonDown(name);

        public static float GetAxis(string name) => Input.GetAxis(name);
    }
}

namespace UnityStandardAssets._2D
{
    public class PlatformerCharacter2D : MonoBehaviour
    {
        public float m_MaxSpeed = 10f;
        public float m_JumpSpeed = 12f;
        [Range(0, 1)] public float m_CrouchSpeed = .36f;
        public bool m_AirControl = false;

        private bool m_FacingRight = true;

        public void Move(float move, bool crouch, bool jump)
        {
            var body = GetComponent<Rigidbody2D>();
            // Grounded here only means almost no vertical speed, or no body at all, and a jump
            // sets the vertical speed. The Standard Assets character looks for ground colliders
            // under its feet and jumps by adding force.
            bool grounded = body == null || Mathf.Abs(body.velocity.y) < 0.01f;
            if (grounded || m_AirControl)
            {
                if (crouch) move *= m_CrouchSpeed;
                if (body != null) body.velocity = new Vector2(move * m_MaxSpeed, body.velocity.y);
                else transform.position += new Vector3(move * m_MaxSpeed * Time.deltaTime, 0f, 0f);
                if ((move > 0 && !m_FacingRight) || (move < 0 && m_FacingRight))
                {
                    m_FacingRight = !m_FacingRight;
                    var scale = transform.localScale;
                    transform.localScale = new Vector3(-scale.x, scale.y, scale.z);
                }
            }
            if (grounded && jump && !crouch && body != null) body.velocity = new Vector2(body.velocity.x, m_JumpSpeed);
        }
    }
}
