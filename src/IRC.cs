/*
 * Defines plain data types for IRC chat messages and tags. It also provides a dispatcher that runs
 * queued actions on Unity's main thread, and a stream helper that sends one IRC command line.
 * Other threads hand work to MainThread.Instance.Enqueue, and the next Update drains it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;
using static ChatterBadge;

[Serializable]
public class IRCTags {
    public string colorHex = "#FFFFFF";
    public string displayName = string.Empty;
    public ChatterBadge[] badges = Array.Empty<ChatterBadge>();
    public List<ChatterEmote> emotes = new List<ChatterEmote>();
}

public class IRCPrivmsg {
    public IRCPrivmsg(string Login, string Channel, string Message) { login = Login; channel = Channel; message = Message; }
    public string login, channel, message;
}

public class IRCUserstate {
    public IRCUserstate(string Channel) { channel = Channel; }
    public string channel;
}


// Used for multi-threaded mumbo jumbo
public class MainThread : MonoBehaviour {
    public static MainThread Instance { get; set; }

    void Awake() {
        if (Instance == null) {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        } else if (Instance != this) {
            Destroy(gameObject);
            return;
        }
    }
    /// <summary>
    /// The queue is static, so every MainThread shares it, and every access takes a lock on it.
    /// </summary>
    static readonly Queue<Action> taskQueue = new Queue<Action>();

    void Update() {
        lock (taskQueue) {
            while (taskQueue.Count > 0) {
                // Actions run while the lock is held. C# locks are reentrant, so an action that
                // enqueues more work on this thread has that work run in this same loop.
                taskQueue.Dequeue()();
            }
        }
    }

    public void Enqueue(Action a) {
        lock (taskQueue) {
            taskQueue.Enqueue(a);
        }
    }
}

public static class NetworkStreamExtensionMethods {

    public static void WriteLine(this NetworkStream stream, string output, bool debug = false) {
        if (debug) Debug.Log("<color=#c91b00><b>[IRC OUTPUT]</b></color> Sending command: " + output);

        byte[] buffer = System.Text.Encoding.UTF8.GetBytes(output);
        stream.Write(buffer, 0, buffer.Length);
        // IRC lines end in CR LF, which is written after the UTF-8 payload.
        stream.WriteByte(13); // CR
        stream.WriteByte(10); // LF
        stream.Flush();
    }

}
