/*
 * Lets the player pick a picture on Android, download a picture named after an account, or upload
 * a texture as a JPEG form post, handing loaded textures to a CbLoadTextureFinish callback. The
 * picker path depends on call order: LoadTextureFromLocal stores the callback in the shared cb
 * field, and imageLoaded later uses it when the picker event raises it. Web and file loads are
 * coroutines, so callers must run them with StartCoroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game.Core.Common;
using Game.Core.Util;
using TitanUtil;

namespace Game.Project.Mj
{
    public class TextureFileManager : SingletonBase<TextureFileManager>
    {
        public delegate void CbLoadTextureFinish(Texture2D loadTexture);

        public CbLoadTextureFinish cb;
        void OnEnable()
        {
            // Subscribed only while the component is enabled, so a pick finished after OnDisable
            // never reaches imageLoaded.
            EtceteraAndroidManager.albumChooserSucceededEvent += imageLoaded;
            EtceteraAndroidManager.photoChooserSucceededEvent += imageLoaded;
        }
        void OnDisable()
        {
            EtceteraAndroidManager.albumChooserSucceededEvent -= imageLoaded;
            EtceteraAndroidManager.photoChooserSucceededEvent -= imageLoaded;
        }
        public void imageLoaded(string imagePath)
        {
            EtceteraAndroid.scaleImageAtPath(imagePath, 1f);
            Texture2D tex = EtceteraAndroid.textureFromFileAtPath(imagePath);
            TextureScale.Bilinear(tex, 512, 512);
            // cb is whatever LoadTextureFromLocal stored last, so a picker event raised before any
            // such call invokes a null delegate.
            cb(tex);
        }

        public void LoadTextureFromLocal(CbLoadTextureFinish cb)
        {
            this.cb = cb;
            EtceteraAndroid.promptForPictureFromAlbum("picture");
        }

        IEnumerator LoadLocalFile(string fileName, CbLoadTextureFinish cb)
        {
            WWW wwwTexture = new WWW("file://" + fileName);
            yield return wwwTexture;
            // On error the callback is never invoked, so callers get no failure signal.
            if (wwwTexture.error != null)
            {
                DebugTracer.Error(DebugTracer.KEY_ERROR, "load local file error");
                yield break;
            }
            else
            {
                Texture2D uploadTexture = wwwTexture.texture;
                TextureScale.Bilinear(uploadTexture, 512, 512);
                cb(uploadTexture);
            }
        }

        public IEnumerator DownloadFormWeb(string fileName, CbLoadTextureFinish cb)
        {
            // The name is upper-cased, matching the upper-cased account name UploadPicture posts
            // with.
            string webUrl = "http://203.0.113.36/DCat/patch/temp/" + fileName.ToUpper() + ".jpg";
            WWW www = new WWW(webUrl);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                // Called only when error is null or empty, so failed downloads leave
                // DownloadPlayerIconFinish uncalled.
                cb(www.texture);
                Log.Debug("Download Finish !!");
            }
            else
            {
                Log.Debug("No Picture !!");
            }
        }

        public IEnumerator UploadPicture(Texture targetTexture)
        {
            WWWForm wwwF = new WWWForm();
            // The as cast gives null for any texture that is not a Texture2D.
            Texture2D uploadTexture = targetTexture as Texture2D;
            wwwF.AddBinaryData("file", uploadTexture.EncodeToJPG(), PlayerData.Instance.Account.Acc.ToUpper() + ".jpg");
            string localUrl = "http://203.0.113.36/DCat/patch/temp/UploadPic.php";
            print(localUrl);
            WWW www = new WWW(localUrl, wwwF);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                DebugTracer.Error(DebugTracer.KEY_ERROR, www.error);
                yield break;
            }
            Log.Debug(www.text);
            Log.Debug("Upload Finish !!");
        }

        public void DownloadPlayerIconInLogin()
        {
            StartCoroutine(DownloadFormWeb(PlayerData.Instance.Account.Acc, DownloadPlayerIconFinish));
        }

        void DownloadPlayerIconFinish(Texture2D loadTexture)
        {
            if (loadTexture != null)
            {
                // The cached icon is replaced only on a non-null texture, so a failed download
                // keeps the previous one.
                PlayerData.Instance.iconCache = loadTexture;
            }
        }
    }
}
