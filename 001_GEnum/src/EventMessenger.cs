#region Using Statements
using System;
using UnityEngine;
#endregion

#region Delegate Declarations

// Event type argument and return-less delegate

/// <summary>
/// 이벤트 Delegate 타입 
/// </summary>
public delegate void EventCallBack<T>(T arg1);


/// <summary>
/// Variants are overloaded by arity, from zero up to six arguments.
/// </summary>
public delegate void EventCallBack();

/// <summary>
/// 이벤트 Delegate 타입 
/// </summary>
public delegate void EventCallBack<T, U>(T arg1, U arg2);

/// <summary>
/// 이벤트 Delegate 타입 
/// </summary>
public delegate void EventCallBack<T, U, V>(T arg1, U arg2, V arg3);

/// <summary>
/// 이벤트 Delegate 타입 
/// </summary>
public delegate void EventCallBack<T, U, V, W>(T arg1, U arg2, V arg3, W arg4);

/// <summary>
/// 이벤트 Delegate 타입 
/// </summary>
public delegate void EventCallBack<T, U, V, W, X>(T arg1, U arg2, V arg3, W arg4, X arg5);

/// <summary>
/// 이벤트 Delegate 타입 
/// </summary>
public delegate void EventCallBack<T, U, V, W, X, Z>(T arg1, U arg2, V arg3, W arg4, X arg5, Z arg6);

#endregion

/// <summary>
/// 이벤트 메신져 작동 방식
/// </summary>
public enum EventMessengerMode : byte
{
    /// <summary>
    /// Byte-backed. DONT_REQUIRE_LISTENER is the zero value, so an unset field defaults to it.
    /// </summary>
    DONT_REQUIRE_LISTENER = 0,
    REQUIRE_LISTENER = 1
}
