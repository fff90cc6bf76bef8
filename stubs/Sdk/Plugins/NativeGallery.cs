// Stand-in for the NativeGallery plug-in (the device's photo picker): the picked image is the file named by the
// NATIVE_GALLERY_IMAGE setting; with it unset the person cancels.
using System;
using System.IO;
using Sdk;
using UnityEngine;

public static class NativeGallery
{
    public enum Permission
    {
        Granted = 1
    }

    public delegate void MediaPickCallback(string path);

    /// <summary>
    /// The pick is reported on the next frame: the file's path, or null when cancelled.
    /// </summary>
    public static Permission GetImageFromGallery(MediaPickCallback callback, string title = "", string mime = "image/*")
    {
        var path = Environment.GetEnvironmentVariable("NATIVE_GALLERY_IMAGE");
        if (string.IsNullOrEmpty(path))
        {
            path = null;
        }
        SdkCallbacks.Post(() => callback?.Invoke(path));
        return Permission.Granted;
    }

    /// <summary>
    /// Reads the file into a texture; null when its bytes are no image. maxSize and the texture options are not
    /// applied.
    /// </summary>
    public static Texture2D LoadImageAtPath(string imagePath, int maxSize = -1, bool markTextureNonReadable = true,
        bool generateMipmaps = true, bool linearColorSpace = false)
    {
        if (string.IsNullOrEmpty(imagePath))
        {
            throw new ArgumentException("Parameter 'imagePath' is null or empty!");
        }
        if (!File.Exists(imagePath))
        {
            throw new FileNotFoundException("File not found at " + imagePath);
        }

        var texture = new Texture2D(2, 2);
        if (!texture.LoadImage(File.ReadAllBytes(imagePath)))
        {
            UnityEngine.Object.Destroy(texture);
            return null;
        }
        return texture;
    }
}
