// Stand-in for the SDK's Java video player (cn.voidar.engine.NativeVideoPlayer), a device: it opens a
// YUV4MPEG2 (.y4m) file, reads its size, frame rate and length, and plays it by engine time. Nothing
// is decoded or drawn; there is no renderer here.
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace cn.voidar.engine;

public class NativeVideoPlayer
{
    // The player's states, as VideoBehaviour numbers them.
    const int NOT_READY = 0, READY = 1, PLAYING = 2, PAUSED = 3, END = 4, ERROR = 6;

    int state = NOT_READY, width, height;
    float length, position;

    public void setActivity(object activity) { }

    public void setVideoURL(string url)
    {
        try
        {
            byte[] file = File.ReadAllBytes(url);
            int headerEnd = Array.IndexOf(file, (byte)'\n');
            string[] header = Encoding.ASCII.GetString(file, 0, headerEnd).Split(' ');
            if (header[0] != "YUV4MPEG2") throw new InvalidDataException("not a YUV4MPEG2 file");
            string Tag(char tag, string otherwise) { return header.Skip(1).FirstOrDefault(t => t[0] == tag)?.Substring(1) ?? otherwise; }
            width = int.Parse(Tag('W', null));
            height = int.Parse(Tag('H', null));
            string[] rate = Tag('F', "25:1").Split(':');
            string colour = Tag('C', "420");
            float samples = colour.StartsWith("444") ? 3 : colour.StartsWith("422") ? 2 : colour == "mono" ? 1 : 1.5f;
            int frames = (file.Length - headerEnd - 1) / ("FRAME\n".Length + (int)(width * height * samples));
            length = frames * float.Parse(rate[1]) / float.Parse(rate[0]);
            position = 0;
            state = READY;
        }
        catch (Exception e)
        {
            Debug.Log("NativeVideoPlayer: can't open " + url + ": " + e.Message);
            state = ERROR;
        }
    }

    /// <summary>Advances playback by the frame's time and gives the state.</summary>
    public int updateVideoTexture(int texture)
    {
        if (state == PLAYING && (position += Time.deltaTime) >= length) state = END;
        return state;
    }

    public int getVideoWidth() { return width; }
    public int getVideoHeight() { return height; }

    public void play()
    {
        if (state == NOT_READY || state == ERROR) return;
        state = PLAYING;
        Debug.Log("NativeVideoPlayer: playing from " + position + " s");
    }

    public void pause()
    {
        if (state != PLAYING) return;
        state = PAUSED;
        Debug.Log("NativeVideoPlayer: paused at " + position + " s");
    }

    /// <summary>In milliseconds, as Android's players take it.</summary>
    public void seekTo(float milliseconds) { position = milliseconds / 1000; }

    public void onExit() { state = NOT_READY; }
}
