// Stand-in for the Unity engine: plain replacement of UnityEngine's AudioMixer, not Unity's code.
namespace UnityEngine.Audio;

public class AudioMixer : Object { }
