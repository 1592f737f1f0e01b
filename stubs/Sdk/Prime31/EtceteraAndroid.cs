// Stand-in for Prime31's Etcetera plug-in for Android (no device): local notifications are kept in
// a list and printed; "saving to the gallery" copies the picture into a Gallery folder under
// Application.persistentDataPath; the album chooser prints its prompt and answers when the host
// picks a file (EtceteraAndroidManager.albumChooserSucceeded).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class EtceteraAndroid
{
    private class Notification
    {
        public int id;
        public DateTime fireTime;
        public string title;
        public string subtitle;
    }

    private static readonly List<Notification> _notifications = new List<Notification>();
    private static int _lastNotificationId;

    /// <summary>Schedules a local notification; the returned id cancels it.</summary>
    public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText,
        string smallIcon, string largeIcon, string extraData, int requestCode)
    {
        Notification n = new Notification();
        n.id = ++_lastNotificationId;
        n.fireTime = DateTime.Now.AddSeconds(secondsFromNow);
        n.title = title;
        n.subtitle = subtitle;
        _notifications.Add(n);
        Debug.Log(string.Format("[Notification {0}] at {1:yyyy-MM-dd HH:mm:ss}: {2} - {3} ({4})", n.id, n.fireTime, title, subtitle, tickerText));
        return n.id;
    }

    public static void cancelNotification(int notificationId)
    {
        if (_notifications.RemoveAll(n => n.id == notificationId) > 0)
            Debug.Log("[Notification " + notificationId + "] cancelled");
    }

    /// <summary>Copies the picture into the gallery folder; false when there is no such file.</summary>
    public static bool saveImageToGallery(string pathToPhoto, string title)
    {
        if (string.IsNullOrEmpty(pathToPhoto) || !File.Exists(pathToPhoto))
        {
            Debug.LogWarning("[Gallery] no picture to save at '" + pathToPhoto + "'");
            return false;
        }

        string gallery = Path.Combine(Application.persistentDataPath, "Gallery");
        Directory.CreateDirectory(gallery);
        string target = Path.Combine(gallery, title + Path.GetExtension(pathToPhoto));
        File.Copy(pathToPhoto, target, true);
        Debug.Log("[Gallery] saved " + target);
        return true;
    }

    /// <summary>Shows the album chooser; the choice arrives through EtceteraAndroidManager.</summary>
    public static void promptForPictureFromAlbum(string name)
    {
        Debug.Log("[Album] choose a picture for '" + name + "'");
    }

    /// <summary>
    /// Scales the picture file in place. Pictures are not decoded here, so a scale of 1 (the only one
    /// the game asks for) leaves the file as it is; any other scale is refused.
    /// </summary>
    public static void scaleImageAtPath(string pathToImage, float scale)
    {
        if (scale != 1f)
            Debug.LogWarning("[Album] pictures are not rescaled by this stand-in: " + pathToImage);
    }

    /// <summary>A texture made from the picture file, or null when there is no such file.</summary>
    public static Texture2D textureFromFileAtPath(string filePath)
    {
        if (!File.Exists(filePath))
            return null;

        Texture2D texture = new Texture2D(2, 2);
        texture.LoadImage(File.ReadAllBytes(filePath));
        return texture;
    }
}

public static class EtceteraAndroidManager
{
    public static event Action<string> albumChooserSucceededEvent;
    // The camera is never opened by the game, so nothing raises this one.
    public static event Action<string> photoChooserSucceededEvent;

    /// <summary>The host's answer to the album chooser: the path of the picked picture.</summary>
    public static void albumChooserSucceeded(string path)
    {
        if (albumChooserSucceededEvent != null)
            albumChooserSucceededEvent(path);
    }
}
