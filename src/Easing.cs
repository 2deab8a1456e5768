using UnityEngine;

public delegate bool Predicate() ;

/// <summary>
/// Easer maps a progress value t to an eased value; Predicate takes no arguments.
/// </summary>
public delegate float Easer(float t) ;

public enum EaseType {Linear, QuadIn, QuadOut, QuadInOut, CubeIn, CubeOut, CubeInOut, BackIn, BackOut, BackInOut, ExpoIn, ExpoOut, ExpoInOut, SineIn, SineOut, SineInOut, ElasticIn, ElasticOut, ElasticInOut };
