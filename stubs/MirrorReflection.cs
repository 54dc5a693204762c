// Stand-in for the mirror's rendering script, outside code that renders a reflection: a plain
// component that Grate enables. Not the real script.
public class MirrorReflection : UnityEngine.MonoBehaviour { }
