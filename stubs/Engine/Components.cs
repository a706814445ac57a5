// Stand-in for the game engine's built-in components: camera, audio, sprites, 2D physics as data
// (no solver runs), the UI image and button, and the text components of the text library.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public Color backgroundColor;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main => Host.SceneObjects.Where(go => go.tag == "MainCamera" && go.activeInHierarchy)
            .Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    /// <summary>No sound is made; a source plays from Play until Stop.</summary>
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public Vector2 velocity;
    }

    public struct JointMotor2D
    {
        public float motorSpeed;
        public float maxMotorTorque;
    }

    public class HingeJoint2D : Behaviour
    {
        public bool useMotor, useLimits = true;
        public JointMotor2D motor;
        public Rigidbody2D connectedBody;
        public float jointAngle { get; set; }
    }

    public class Collision2D
    {
        /// <summary>Host side: a contact with that object.</summary>
        public Collision2D(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Button : Behaviour { }
}

namespace TMPro
{
    using UnityEngine;

    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
        public void SetText(string sourceText) => text = sourceText;
    }

    public class TMP_InputField : Behaviour
    {
        public string text = "";
    }

    public abstract class TMP_InputValidator
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}
