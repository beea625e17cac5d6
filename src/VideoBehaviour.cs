/*
 * Plays a video on this object's renderer through a Java player on Android, showing it when its
 * marker is found and pausing it when lost. OnRenderObject drives the process. Before a texture
 * exists, it sets up the player from path. After that, it asks the player to copy a frame into the
 * native texture, reads back the player state and, once the video is ready, sizes the shader.
 * Update, OnFind and OnLost turn that state into static flags on CloudUI and PlayButton. OnFind
 * first hides every other active video model, so only one video marker stays visible.
 */
using UnityEngine;


using UnityEngine.UI;



/// <summary>
/// In the editor, Update still runs so the plane can follow its MarkerQuad. updateVideoPath and
/// OnDestroy return early outside play mode, so the Java player is only created while playing.
/// </summary>
[ExecuteInEditMode]
public class VideoBehaviour : MonoBehaviour, FinderInterface
{
    public string path;
    public bool loop;
    public string videostyle;

    public int Changeforward;
    public int Changeforwardandroid;

    private AndroidJavaObject javaVideoPlayer;
    private Texture2D mVideoTexture;

    public enum ScaleMode
    {
        FILL,
        FIT,
        FIT_WIDTH,
        FIT_HEIGHT,
        ROTATE_90,
        ROTATE_F90,
    }

    /// <summary>
    /// Read once, when the video first reports READY or PLAYING.
    /// </summary>
    public ScaleMode scaleMode = ScaleMode.FILL;

    public bool autoScale = true;

    enum PlayerState
    {
        NOT_READY = 0,
        READY = 1,
        PLAYING = 2,
        PAUSED = 3,
        END = 4,
        STOPPED = 5,
        ERROR = 6,
    }


    private bool isLoaded;


    /// <summary>
    /// The last state returned by updateVideoTexture. Its default is NOT_READY, the enum's zero
    /// value.
    /// </summary>
    private PlayerState mCurrState;
    /// <summary>
    /// -1 means no texture yet, and while it holds, OnRenderObject keeps calling updateVideoPath.
    /// </summary>
    private int nativeTextureID = -1;

    /// <summary>
    /// Makes sure the shader properties are set only once, from the first READY or PLAYING state.
    /// </summary>
    private bool isReady = false;

    void Start()
    {
        CloudUI.ismonster = false;

    }

    /// <summary>
    /// Sets _FillMode to the mode's index, and sets _ScaleX and _ScaleY by comparing the video's
    /// aspect with the object's, using localScale x and z as the plane's width and height. In FIT,
    /// a 1920x1080 video on a plane scaled 2 by 1 gives 1.78 / 2 = 0.89, so _ScaleX is 0.89 and
    /// _ScaleY is 1. The two FIT ratios are reciprocals of each other.
    /// </summary>
    private void updateShaderProperties(int texWidth, int texHeight)
    {
        float ggwidth = gameObject.transform.localScale.x;
        float ggheight = gameObject.transform.localScale.z;

        if (scaleMode == ScaleMode.FILL)
        {
            gameObject.GetComponent<Renderer>().material.SetInt("_FillMode", 0);
        }
        else if (scaleMode == ScaleMode.FIT)
        {
            gameObject.GetComponent<Renderer>().material.SetInt("_FillMode", 1);

            var videoWidthHeightRatio = (float)texWidth / texHeight / (ggwidth / ggheight);
            var videoHeightWidthRatio = (float)texHeight / texWidth / (ggheight / ggwidth);
            if (videoWidthHeightRatio < 1.0)
            {
                gameObject.GetComponent<Renderer>().material.SetFloat("_ScaleX", videoWidthHeightRatio);
                gameObject.GetComponent<Renderer>().material.SetFloat("_ScaleY", 1);
            }
            else
            {
                gameObject.GetComponent<Renderer>().material.SetFloat("_ScaleX", 1);
                gameObject.GetComponent<Renderer>().material.SetFloat("_ScaleY", videoHeightWidthRatio);
            }
        }
        else if (scaleMode == ScaleMode.FIT_WIDTH)
        {
            gameObject.GetComponent<Renderer>().material.SetInt("_FillMode", 2);
            var videoHeightWidthRatio = (float)texHeight / texWidth / (ggheight / ggwidth);
            gameObject.GetComponent<Renderer>().material.SetFloat("_ScaleX", 1);
            gameObject.GetComponent<Renderer>().material.SetFloat("_ScaleY", videoHeightWidthRatio);
        }
        else if (scaleMode == ScaleMode.FIT_HEIGHT)
        {
            gameObject.GetComponent<Renderer>().material.SetInt("_FillMode", 3);
            var videoWidthHeightRatio = (float)texWidth / texHeight / (ggwidth / ggheight);
            gameObject.GetComponent<Renderer>().material.SetFloat("_ScaleX", videoWidthHeightRatio);
            gameObject.GetComponent<Renderer>().material.SetFloat("_ScaleY", 1);
        }
        else if (scaleMode == ScaleMode.ROTATE_90)
        {
            gameObject.GetComponent<Renderer>().material.SetInt("_FillMode", 4);
            // Both rotated modes pass the raw width-to-height ratio for both axes, without the
            // plane's aspect.
            var ratio = (float)texWidth / texHeight;
            gameObject.GetComponent<Renderer>().material.SetFloat("_ScaleX", ratio);
            gameObject.GetComponent<Renderer>().material.SetFloat("_ScaleY", ratio);
        }
        else if (scaleMode == ScaleMode.ROTATE_F90)
        {
            gameObject.GetComponent<Renderer>().material.SetInt("_FillMode", 5);
            var ratio = (float)texWidth / texHeight;
            gameObject.GetComponent<Renderer>().material.SetFloat("_ScaleX", ratio);
            gameObject.GetComponent<Renderer>().material.SetFloat("_ScaleY", ratio);
        }
    }

    /// <summary>
    /// The path last sent to the player. OnFind and reveiceMessage copy it into
    /// CloudUI.playUrlVideo.
    /// </summary>
    private string lastPath = string.Empty;

    /// <summary>
    /// Acts only in play mode and only when path differs from lastPath. A null or empty path
    /// records the change but sets nothing up. OnRenderObject stops calling this once a texture
    /// exists, so later changes to path are not applied.
    /// </summary>
    private void updateVideoPath()
    {
        if (!Application.isPlaying)
        {
            return;
        }

        if (lastPath == path)
        {
            return;
        }

        lastPath = path;
        if (path != null && path.Length > 0)
        {
            setVideoURL(path);

            // Starts as a 0x0 texture. The renderer stays hidden until OnRenderObject sees
            // PLAYING.
            createTexture(0, 0);
            gameObject.GetComponent<Renderer>().enabled = false;
        }
    }

    void OnDisable()
    {
    }

    /*-------------------------------------setVideoURL---------------------------------*/
    private void setVideoURL(string filePath)
    {
        // The current Unity activity is handed to the Java player before every URL.
        using (AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {

            AndroidJavaObject jobj = jclass.GetStatic<AndroidJavaObject>("currentActivity");
            // Created only once and reused for later URLs.
            if (javaVideoPlayer == null)
                javaVideoPlayer = new AndroidJavaObject("cn.voidar.engine.NativeVideoPlayer");

            javaVideoPlayer.Call("setActivity", jobj);
            javaVideoPlayer.Call("setVideoURL", filePath);
        }
    }

    void createTexture(int videoWidth, int videoHeight)
    {
        mVideoTexture = new Texture2D(videoWidth, videoHeight, TextureFormat.RGBA32, false);
        mVideoTexture.filterMode = FilterMode.Bilinear;
        mVideoTexture.wrapMode = TextureWrapMode.Clamp;
        // The pointer's integer value is the id passed to updateVideoTexture. Once it is set,
        // OnRenderObject stops the setup step.
        nativeTextureID = mVideoTexture.GetNativeTexturePtr().ToInt32();

        GetComponent<Renderer>().material.mainTexture = mVideoTexture;
    }

    void OnRenderObject()
    {

        if (nativeTextureID == -1)
        {
            updateVideoPath();
            return;
        }

        if (javaVideoPlayer != null)
        {
            // OnRenderObject can run for each camera that renders this object, so a frame copy and
            // state poll happen on each of those calls.
            mCurrState = (PlayerState)javaVideoPlayer.Call<int>("updateVideoTexture", nativeTextureID);
            if (!isReady)
            {
                if (mCurrState == PlayerState.READY || mCurrState == PlayerState.PLAYING)
                {
                    int videoWidth = javaVideoPlayer.Call<int>("getVideoWidth");
                    int videoHeight = javaVideoPlayer.Call<int>("getVideoHeight");

                    updateShaderProperties(videoWidth, videoHeight);

                    isReady = true;
                    // Only READY raises the play button; a video that is already PLAYING does not.
                    if (mCurrState == PlayerState.READY)
                    {
                        PlayButton.PlayButtonDir = true;
                    }
                }
            }

            if (mCurrState == PlayerState.PLAYING)
            {
                gameObject.GetComponent<Renderer>().enabled = true;
                PlayButton.PlayButtonDir = false;
                // The native side draws into the texture outside Unity, so Unity's cached graphics
                // state is reset.
                GL.InvalidateState();
            }
            else if (mCurrState == PlayerState.END)
            {
                // At the end, the video rewinds to 0 and the play button is shown, but nothing
                // here starts playback again.
                javaVideoPlayer.Call("seekTo", 0f);
                PlayButton.PlayButtonDir = true;
            }
        }
    }


    void Update()
    {
        if (!Application.isPlaying && autoScale)
        {
            // In the editor with autoScale on, the plane takes a tenth of the sibling MarkerQuad's
            // scale, with Y fixed at 0.1. For example, a quad scaled 20 by 10 gives 2, 0.1, 1.
            // This needs transform.parent to exist.
            Transform markerQuad = transform.parent.FindChild("MarkerQuad");
            if (markerQuad != null)
            {
                transform.localScale = new Vector3(markerQuad.localScale.x / 10, .1f, markerQuad.localScale.y / 10);
            }
        }
        
        // Runs every frame and rewrites the flags from the last known state. NOT_READY, PAUSED,
        // STOPPED and ERROR leave the flags unchanged.
        if (mCurrState.ToString() == "READY")
        {
           CloudUI.Loadingdir = false;
        }
        else if(mCurrState.ToString() == "END"){
           PlayButton.PlayButtonDir = true;
        }
        else if(mCurrState.ToString() == "PLAYING"){
          PlayButton.PlayButtonDir = false;
          CloudUI.Loadingdir = false;
          CloudUI.MayDirPlayButtonBefore = false;
        }
    }

    /// <summary>
    /// Rewinds and plays from the start. It calls the player directly, so setVideoURL must already
    /// have created javaVideoPlayer.
    /// </summary>
    public void reveiceMessage()
    {
        CloudUI.playUrlVideo = lastPath;
        javaVideoPlayer.Call("seekTo", 0f);
        PlayButton.PlayButtonDir = false;
        javaVideoPlayer.Call("play");
    }

    void OnDestroy()
    {
        if (!Application.isPlaying)
        {
            return;
        }

        if (javaVideoPlayer != null)
        {
            // The Java player is told onExit before its reference is disposed. The video texture
            // is destroyed only when a player existed.
            javaVideoPlayer.Call("onExit");
            javaVideoPlayer.Dispose();
            Destroy(mVideoTexture);
        }
    }

    void OnApplicationPause(bool pause)
    {
        // Only pausing is forwarded here. Playback restarts through OnFind or reveiceMessage.
        if (pause)
        {
            if (javaVideoPlayer != null)
            {
                javaVideoPlayer.Call("pause");
            }
        }
    }

    /// <summary>
    /// Reached from Marker.OnFind through FinderInterface. Other videos are hidden first. Playback
    /// then resumes only if the state is not NOT_READY, READY or END. Those three states only set
    /// flags, and READY and END also show the play button.
    /// </summary>
    public void OnFind()
    {
        CloudUI.playUrlVideo = lastPath;
        LostOther();
        if (mCurrState.ToString() == "NOT_READY")
        {
            mCurrState = PlayerState.NOT_READY;
            PlayButton.PlayButtonDir = false;
        }
        else if (mCurrState.ToString() == "READY")
        {
            mCurrState = PlayerState.READY;
            CloudUI.Loadingdir = false;
            PlayButton.PlayButtonDir = true;
            
        }

        else if (mCurrState.ToString() == "END")
        {
            mCurrState = PlayerState.END;
            CloudUI.Loadingdir = false;
            PlayButton.PlayButtonDir = true;
        }
        else
        {
            javaVideoPlayer.Call("play");
            CloudUI.Loadingdir = false;
            PlayButton.PlayButtonDir = false;
        }

    }

    public void OnLost()
    {
        // The flags are reset in every state. Only states other than NOT_READY, READY and END
        // pause the player.
        CloudUI.MayDirPlayButtonBefore = false;
        CloudUI.Loadingdir = true;
        PlayButton.PlayButtonDir = false;
        if (mCurrState.ToString() == "NOT_READY")
        {
            mCurrState = PlayerState.NOT_READY;
        }
        else if (mCurrState.ToString() == "READY")
        {
            mCurrState = PlayerState.READY;
        }
        else if (mCurrState.ToString() == "END")
        {
            mCurrState = PlayerState.END;
        }
        else
        {
            javaVideoPlayer.Call("pause");
        }
    }

    /// <summary>
    /// Finds every Marker in the scene. For each one whose model is active and carries a different
    /// VideoBehaviour, it calls that Marker's OnLost, which hides its model and pauses its video
    /// through this class's OnLost. Each Marker must have a model assigned.
    /// </summary>
    void LostOther() {
        Marker[] markers = (Marker[])FindObjectsOfType(typeof(Marker));

        foreach (Marker item in markers)
        {
            if (item.model.activeSelf) {
                VideoBehaviour tmpVideoBehaviour = item.model.GetComponent<VideoBehaviour>();
                if (tmpVideoBehaviour && tmpVideoBehaviour != this) {
                    item.OnLost();
                }
            }
        }
    }
}
