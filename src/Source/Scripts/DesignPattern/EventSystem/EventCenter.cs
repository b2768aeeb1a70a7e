using UnityEngine;
using UnityEngine.Events;

#region Event Define
/// <summary>
/// 0Params Event
/// </summary>
[System.Serializable]
public class VoidEvent : UnityEvent { }

/// <summary>
/// 1Params-bool Event
/// </summary>
[System.Serializable]
public class BoolEvent : UnityEvent<bool>
{
}

/// <summary>
/// 1Params-float Event
/// </summary>
[System.Serializable]
public class FloatEvent : UnityEvent<float>
{
}

/// <summary>
/// 1Params-int Event
/// </summary>
[System.Serializable]
public class IntEvent : UnityEvent<int>
{
}

/// <summary>
/// 1Params-Transform Event
/// </summary>
[System.Serializable]
public class TransformEvent : UnityEvent<Transform>
{
}

/// <summary>
/// 2Params-Transform &Transform Event
/// </summary>
[System.Serializable]
public class TransformTransformEvent : UnityEvent<Transform, Transform>
{
}
#endregion
