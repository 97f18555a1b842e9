using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Debug = UnityEngine.Debug;

/// <summary>
/// Persists across scenes and sends newline-terminated text commands over TCP to a local timer on
/// port 16834.
/// </summary>
public class AutoSplit : MonoBehaviour
{
    public static AutoSplit instance;
    public int levelId = 0;
    public int isRunning = 0;

    public bool isConnected;
    public Socket _client;
    public bool running;
    // Set when the connect ends without a connection (no timer listening), so Start stops waiting.
    bool connectFailed;
    private void Awake()
    {
        // Create Singleton, kept alive while moving through scenes
        if (instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
    }
    void Connect()
    {
        var ipAddress = IPAddress.Parse("127.0.0.1");
        var socketEventArg = new SocketAsyncEventArgs();
        socketEventArg.RemoteEndPoint = new IPEndPoint(ipAddress, 16834);
        socketEventArg.UserToken = socketEventArg;
        socketEventArg.Completed += new EventHandler<SocketAsyncEventArgs>(ConnectComplete);
        // A connect that finishes at once returns false and raises no Completed event.
        if (!_client.ConnectAsync(socketEventArg)) ConnectComplete(_client, socketEventArg);
    }

    void ConnectComplete(object sender, SocketAsyncEventArgs e)
    {
        // Raised for a failed connect too.
        if (e.SocketError != SocketError.Success)
        {
            connectFailed = true;
            return;
        }
        Debug.LogError("Should be connected");
        isConnected = true;
    }
    // Start is called before the first frame update
    IEnumerator Start()
    {
        // The socket is created here; SplitTime, Pause and UnPause send nothing until it is connected.
        _client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        var ipAddress = IPAddress.Parse("127.0.0.1");
        var socketEventArg = new SocketAsyncEventArgs();
        socketEventArg.RemoteEndPoint = new IPEndPoint(ipAddress, 16834);
        socketEventArg.UserToken = socketEventArg;
        socketEventArg.Completed += new EventHandler<SocketAsyncEventArgs>(ConnectComplete);
        // A connect that finishes at once returns false and raises no Completed event.
        if (!_client.ConnectAsync(socketEventArg)) ConnectComplete(_client, socketEventArg);
        Debug.LogError("Start connect");
        // Waits a frame at a time until the async connect callback sets isConnected; the reset is
        // sent only after that, and never if the connect failed.
        while (!isConnected)
        {
            if (connectFailed) yield break;
            Debug.LogError("Not connected yet");
            yield return null;
        }
        // Each command is one line ending in CRLF; the timer reads commands line by line.
        string message = "reset" + "\r\n";

        var data = Encoding.UTF8.GetBytes(message);
        _client.Send(data);
    }
    void OnApplicationQuit()
    {
        if ((_client != null) && (_client.Connected))
        {
            // Only sends pause when the stopwatch is running, which happens only after UnPause.
            if(_globalStopwatch.IsRunning)
            {
                string message = "pause" + "\r\n";

                var data = Encoding.UTF8.GetBytes(message);
                _client.Send(data);
            }
            _client.Close();
        }
    }

    public void SplitTime()
    {
        Debug.LogError("[Livesplit] Split");
        string message = "split" + "\r\n";

        var data = Encoding.UTF8.GetBytes(message);
        if ((_client != null) && (_client.Connected)) _client.Send(data);
    }
    public void Pause()
    {
        Debug.LogError("[Livesplit] Pause");
        // The local stopwatch tracks whether the timer is paused, so OnApplicationQuit knows
        // whether to send pause.
        _globalStopwatch.Stop();
        string message = "pause" + "\r\n";

        var data = Encoding.UTF8.GetBytes(message);
        if ((_client != null) && (_client.Connected)) _client.Send(data);
    }
    Stopwatch _globalStopwatch = new Stopwatch();

    public void UnPause()
    {
        Debug.LogError("[Livesplit] UnPause");
        _globalStopwatch.Start();
        string message = "resume" + "\r\n";

        var data = Encoding.UTF8.GetBytes(message);
        if ((_client != null) && (_client.Connected)) _client.Send(data);
    }
}
