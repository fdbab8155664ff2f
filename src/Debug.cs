/*
 * Replaces UnityEngine.Debug with a class of the same name whose logging, line drawing and break
 * calls forward to Unity only in debug builds. Because it lives in the global namespace, an
 * unqualified Debug in code that imports UnityEngine resolves to this class, so release builds
 * drop those messages. Every forwarding member checks IsEnable on each call.
 */
using System;
using UnityEngine;

/// <summary>
/// Debug拡張
/// </summary>
public static class Debug
{
    /// <summary>
    /// メッセージをコンソールに記録します。
    /// </summary>
    public static void Log(object message)
    {
        // Release builds skip the call, though the caller has already evaluated the message
        // argument.
        if (IsEnable()) UnityEngine.Debug.Log(message);
    }

    /// <summary>
    /// メッセージをコンソールに記録します。
    /// </summary>
    public static void Log(object message, UnityEngine.Object context)
    {
        // context lets the console select that object when the message is clicked.
        if (IsEnable()) UnityEngine.Debug.Log(message, context);
    }

    /// <summary>
    /// このメソッドは 指定された始点、終点の線をシーンビューで描画。
    /// 時間と，テスト対象の深度を追加で指定できます。
    /// </summary>
    public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest)
    {
        // Lines appear in the Scene view; duration is in seconds and depthTest lets nearer
        // geometry hide the line.
        if (IsEnable()) UnityEngine.Debug.DrawLine(start, end, color, duration, depthTest);
    }
    /// <summary>
    /// このメソッドは 指定された始点、終点の線をシーンビューで描画。表示時間を追加で指定できます。
    /// </summary>
    public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
    {
        if (IsEnable()) UnityEngine.Debug.DrawLine(start, end, color, duration);
    }

    /// <summary>
    /// このメソッドは 指定された始点、終点の線をシーンビューで描画。
    /// </summary>
    public static void DrawLine(Vector3 start, Vector3 end, Color color)
    {
        if (IsEnable()) UnityEngine.Debug.DrawLine(start, end, color);
    }

    /// <summary>
    /// このメソッドは 指定された始点、終点の線をシーンビューで描画。
    /// </summary>
    public static void DrawLine(Vector3 start, Vector3 end)
    {
        if (IsEnable()) UnityEngine.Debug.DrawLine(start, end);
    }

    /// <summary>
    /// このメソッドは 指定された始点、終点の線をシーンビューで描画。
    /// 線の長さは引数で指定。
    /// 時間と，テスト対象の深度を追加で指定できます。
    /// </summary>
    public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest)
    {
        // dir gives both direction and length, so start (0, 0, 0) with dir (0, 2, 0) draws up to
        // (0, 2, 0).
        if (IsEnable()) UnityEngine.Debug.DrawRay(start, dir, color, duration, depthTest);
    }
    /// <summary>
    /// このメソッドは 指定された始点、終点の線をシーンビューで描画。
    /// 線の長さは引数で指定。
    /// 表示時間を追加で指定できます。
    /// </summary>
    public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
    {
        if (IsEnable()) UnityEngine.Debug.DrawRay(start, dir, color, duration);
    }
    /// <summary>
    /// このメソッドは 指定された始点、終点の線をシーンビューで描画。
    /// 線の長さは引数で指定。
    /// </summary>
    public static void DrawRay(Vector3 start, Vector3 dir, Color color)
    {
        if (IsEnable()) UnityEngine.Debug.DrawRay(start, dir, color);
    }

    /// <summary>
    /// このメソッドは 指定された始点、終点の線をシーンビューで描画。
    /// 線の長さは引数で指定。
    /// </summary>
    public static void DrawRay(Vector3 start, Vector3 dir)
    {
        if (IsEnable()) UnityEngine.Debug.DrawRay(start, dir);
    }

    /// <summary>
    /// エラーメッセージをコンソールに記録します。
    /// </summary>
    public static void LogError(object message)
    {
        // Errors pass the same debug-build check, so a release build logs none of them.
        if (IsEnable()) UnityEngine.Debug.LogError(message);
    }
    /// <summary>
    /// エラーメッセージをコンソールに記録します。
    /// </summary>
    public static void LogError(object message, UnityEngine.Object context)
    {
        if (IsEnable()) UnityEngine.Debug.LogError(message, context);
    }

    /// <summary>
    /// 警告メッセージをコンソールに記録します。
    /// </summary>
    public static void LogWarning(object message)
    {
        if (IsEnable()) UnityEngine.Debug.LogWarning(message);
    }

    /// <summary>
    /// 警告メッセージをコンソールに記録します。
    /// </summary>
    public static void LogWarning(object message, UnityEngine.Object context)
    {
        if (IsEnable()) UnityEngine.Debug.LogWarning(message, context);
    }

    /// <summary>
    /// エディタを一時停止します。
    /// </summary>
    public static void Break()
    {
        if (IsEnable()) UnityEngine.Debug.Break();
    }

    /// <summary>
    /// デバッグを表示可能か
    /// </summary>
    private static bool IsEnable()
    {
        // Unity's isDebugBuild is true in the editor and in development builds, false in release
        // players.
        return UnityEngine.Debug.isDebugBuild;
    }

    /// <summary>
    /// アサート
    /// </summary>
    /// <param name="condition">条件</param>
    public static void Assert(bool condition)
    {
        if (IsEnable())
        {
        }
    }

}
