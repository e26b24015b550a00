/*
 * Forwards calls from Unity to methods on the running Android activity. Every method looks up
 * UnityPlayer's static currentActivity and calls the Java method of the same name with one string
 * argument, which is either the caller's message or an empty string. Nothing is cached, so each
 * call builds a fresh AndroidJavaClass and AndroidJavaObject.
 */
using UnityEngine;

public class AndroidSdk
{
    public static void ShowAll()
    {
        // com.unity3d.player.UnityPlayer is Unity's Android player class, and its static
        // currentActivity field holds the activity hosting the game.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // An empty string is sent so that the call matches a Java method taking one String, the
        // same signature the methods with a message use.
        jo.Call("ShowAll", string.Empty);
    }

    public static void openShareGame(string mes)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // mes is passed to the activity unchanged.
        jo.Call("openShareGame", mes);
    }

    public static void openBack()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("openBack", string.Empty);
    }

    public static void openMore()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("openMore", string.Empty);
    }


    public static void openReview()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("openReview", string.Empty);
    }

    public static void showDodingPay(string mes)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // ArcadeGameScript.onRocket makes this same call inline, with the argument androidToUnity,
        // when the player has too few coins.
        jo.Call("showDodingPay", mes);
    }

    public static void showExitAD()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("showExitAD", string.Empty);
    }

    public static void showTableScreen()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("showTableScreen", string.Empty);
    }

    public static void closeAdvertising()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("closeAdvertising", string.Empty);
    }

    public static void openSharePoint(string mes)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("openSharePoint", mes);
    }
}
