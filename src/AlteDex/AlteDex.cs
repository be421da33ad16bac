/*
 * Scene behaviours that move or shade their own object each frame: a pulsing shader value on child
 * renderers, a spawn message, a wrapping scroll, a circular path and a spin; no state is shared
 * between them.
 */
using UnityEngine;

namespace AlteDex
{
    public class F3DBurnoutExample : MonoBehaviour
    {
        MeshRenderer[] turretParts;
        int BurnoutID;

        void Start()
        {
            BurnoutID = Shader.PropertyToID("_BurnOut");
            turretParts = GetComponentsInChildren<MeshRenderer>();
        }

        void Update()
        {
            for (int i = 0; i < turretParts.Length; i++)
            {
                // Sin/2 spans -0.5 to 0.5 and Lerp clamps t to 0..1, so the value rises from 0 to
                // 1 and back, then holds at 0 while the sine is negative; .material gives each
                // renderer its own material instance.
                turretParts[i].material.SetFloat(BurnoutID, Mathf.Lerp(0.0f, 2.0f, Mathf.Sin(Time.time) / 2.0f));
            }
        }
    }

    public class F3DDummyEvent : MonoBehaviour
    {
        void Start()
        {
            BroadcastMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
        }
    }

    public class F3DNebula : MonoBehaviour
    {
        void Start()
        {
        }

        void Update()
        {
            transform.position -= Vector3.forward * Time.deltaTime * 4000.0f;

            // Past z -9150 the object jumps to +9150 with a fresh rotation and an integer scale of
            // 200 to 799, so it loops forever.
            if (transform.position.z < -9150.0f)
            {
                Vector3 rndPos = transform.position;
                rndPos.z = 9150.0f;
                transform.position = rndPos;

                transform.rotation = Random.rotation;
                transform.localScale = new Vector3(1.0f, 1.0f, 1.0f) * Random.Range(200, 800);
            }
        }
    }

    public class F3DTrailExample : MonoBehaviour
    {
        public float Mult = 0;
        public float TimeMult = 0;
        Vector3 defaultPos;

        void Start()
        {
            defaultPos = transform.position;
        }

        void Update()
        {
            transform.position = defaultPos + new Vector3(
                Mathf.Sin(Time.time * TimeMult) * Mult,
                0.0f,
                Mathf.Cos(Time.time * TimeMult) * Mult);
        }
    }

    public class F3DTurnTable : MonoBehaviour
    {
        public float speed = 0.0f;

        void Start()
        {
        }

        void Update()
        {
            transform.rotation = transform.rotation * Quaternion.Euler(0, speed * Time.deltaTime, 0);
        }
    }
}
