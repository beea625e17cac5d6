// Stand-in for the CaptureAndSave screenshot plug-in. There is no renderer here, so a capture is a
// blank image, written as a new file into the user's Pictures folder (the phone's album).
using System;
using System.IO;
using UnityEngine;

namespace CaptureAndSaveLib
{
    public delegate void CaptureAndSaveEvent(string message);
}

public class CaptureAndSave : MonoBehaviour
{
    const int width = 16, height = 16;

    /// <summary>Raises onSuccess with the file's path, or onError with the reason it couldn't be written.</summary>
    public void CaptureAndSaveToAlbum()
    {
        try
        {
            string album = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures, Environment.SpecialFolderOption.Create);
            string path = Path.Combine(album, "Screenshot_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".bmp");
            using (BinaryWriter bmp = new BinaryWriter(new FileStream(path, FileMode.CreateNew)))
            {
                int pixels = width * height * 4;
                bmp.Write((byte)'B'); bmp.Write((byte)'M'); bmp.Write(54 + pixels); bmp.Write(0); bmp.Write(54);
                bmp.Write(40); bmp.Write(width); bmp.Write(height); bmp.Write((short)1); bmp.Write((short)32);
                bmp.Write(0); bmp.Write(pixels); bmp.Write(2835); bmp.Write(2835); bmp.Write(0); bmp.Write(0);
                bmp.Write(new byte[pixels]);
            }
            CaptureAndSaveEventListener.Raise(true, path);
        }
        catch (Exception e)
        {
            CaptureAndSaveEventListener.Raise(false, e.Message);
        }
    }
}

public static class CaptureAndSaveEventListener
{
    public static event CaptureAndSaveLib.CaptureAndSaveEvent onError, onSuccess;

    internal static void Raise(bool success, string message)
    {
        (success ? onSuccess : onError)?.Invoke(message);
    }
}
