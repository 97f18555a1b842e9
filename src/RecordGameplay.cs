/*
 * Records this object's pose every physics step into currentRecordFrame and plays a chosen
 * recording back onto a spawned RecordPlayback instance. The public flags record, clear and play
 * control what FixedUpdate does. Between steps, nextFrame collects extra data, such as the face
 * sprite set by PlayerOutfit; each recorded step stores it and then starts a fresh frame.
 * recIndex, which selects the recording to play, follows objValue[0] when an AssetData is present.
 */
using System.Collections.Generic;
using UnityEngine;

public class RecordGameplay : MonoBehaviour
{
    public List<RecordFrames> recordFrames = new List<RecordFrames>();

    [System.Serializable]
    public struct Frame
    {
        public Vector3 pos;
        public Quaternion rot;
        /// <summary>
        /// Null means the face did not change in this frame, so playback keeps the last face it
        /// set.
        /// </summary>
        public Sprite newFace;

        public Vector2 aPos;
        public Vector2 bPos;
        public Vector2 xPos;
        public Vector2 yPos;
    }

    private AssetData ad;

    public RecordFrames currentRecordFrame;
    /// <summary>
    /// A float that is truncated to an int when used as the list index.
    /// </summary>
    public float recIndex;

    public Frame nextFrame;

    public bool record;
    public bool clear;
    public bool play;
    public int playFrame;

    public RecordPlayback playbackPf;
    private RecordPlayback playbackInstance;

    public bool hideOnPlay;

    private void Awake()
    {
        if (GetComponent<AssetData>() != null)
        {
            ad = GetComponent<AssetData>();
            recIndex = ad.objValue[0];
        }

        // One playback instance is created per component in Awake, whether or not playback is ever
        // used.
        playbackInstance = Instantiate(playbackPf);
    }

    private void Start()
    {
        // The collider and sprite are hidden only during play, never while a LevelEditor exists.
        if(LevelEditor.instance == null && hideOnPlay)
        {
            GetComponent<BoxCollider2D>().enabled = false;
            GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    private void Update()
    {
        if(ad != null)
        {
            recIndex = ad.objValue[0];
        }
    }

    private void FixedUpdate()
    {
        // Clearing runs before recording, so a step that sets both flags starts a new recording.
        if(clear)
        {
            if(currentRecordFrame != null)
            {
                currentRecordFrame.frames.Clear();
            }
            clear = false;
        }

        if(record && currentRecordFrame != null)
        {
            nextFrame.pos = transform.position;
            nextFrame.rot = transform.rotation;
            currentRecordFrame.frames.Add(nextFrame);

            // The frame is reset, so a newFace is stored only in the step where it was set.
            nextFrame = new Frame();
        }

        if(play && recordFrames[(int)recIndex].frames.Count > 0)
        {
            // Playback loops; for example, with 100 frames, playFrame 100 wraps back to 0.
            if(playFrame >= recordFrames[(int)recIndex].frames.Count)
            {
                playFrame = 0;
            }

            Frame frame = recordFrames[(int)recIndex].frames[playFrame];

            playbackInstance.transform.position = frame.pos;
            playbackInstance.transform.rotation = frame.rot;
            playbackInstance.aArt.localPosition = frame.aPos;
            playbackInstance.bArt.localPosition = frame.bPos;
            playbackInstance.xArt.localPosition = frame.xPos;
            playbackInstance.yArt.localPosition = frame.yPos;

            if(frame.newFace != null)
            {
                playbackInstance.outfit.faceSprRen.sprite = frame.newFace;
            }

            playFrame++;
        }
    }
}
