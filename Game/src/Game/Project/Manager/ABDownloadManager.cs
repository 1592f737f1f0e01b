/*
 * Tracks which asset bundles still need downloading from the patch server and runs batched
 * downloads for them, reporting progress to the scene's loading bar. Finished downloads are kept
 * as an address-to-version dictionary, saved as JSON in ClientPrefs.DownLoadData, and a bundle
 * counts as current when its stored version equals the version AssetsAgent reports.
 * AssetBundleSort sorts pending addresses into lists by keyword, and ABDownloadSplitSort groups
 * addresses by scene using a design table; the download methods read those lists, so they see
 * nothing pending until a sort has run. Each batch sends all its requests at once, and its
 * callback counts completions against a stored total, saves the dictionary and calls the
 * completion action on the last one.
 */
using System;
using UnityEngine;
using Game.Core.Common;
using Game.Core.Form;
using Game.Core.Scene;
using Game.Core.Asset;
using Game.Project.Player;

using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using Game.Form.Table;
using Game.Form.Row;

namespace Game.Project.Manager
{
    public class ABDownloadManager : SingletonBase<ABDownloadManager>
    {
		/// <summary>
		/// Matched with string.Contains anywhere in an address, in the order of the if-chain in
		/// AssetBundleSort, and the first match wins; because "ad" is tested before the character
		/// keywords, any address holding "ad" in any segment goes to the ad list.
		/// </summary>
		private const string BgmKeyWord = "bgm";
		private const string SoundKeyWord = "sound";
		private const string VoiceKeyWord = "voice";
		private const string DesignKeyWord = "design";
		private const string AdKeyWord = "ad";
		private const string MMFullkeyWord = "full";
		private const string MMHalfKeyWord = "half";
		private const string MMInGameKeyWord = "ingame";
		/// <summary>
		/// Name of the design table that DoABDownloadSplitSort preloads and then polls for.
		/// </summary>
		private const string DesignDownloadSplit = "ab_download_split";

		/// <summary>
		/// These pending lists are filled by AssetBundleSort with addresses whose stored version is
		/// missing or differs, and entries are removed by the download callbacks as bundles arrive.
		/// </summary>
		private List<string> _bgmLoadingList; // bgm/*/* ogg
		private List<string> _soundLoadingList; // sound/sound ogg
		private List<string> _voiceLoadingList; // sound/voice ogg
		private List<string> _designLoadingList; // design/*/*.unity3d
		private List<string> _adLoadingList; // ad/ad.unity3d

		private List<string> _mmFullLoadingList; // ngui/atlases/character/full/*
		private List<string> _mmHalfLoadingList; // ngui/atlases/character/half/*
		private List<string> _mmIngameLoadingList;

		private List<string> _otherLoadingList; // other

		/// <summary>
		/// Maps a scene name to the mapped bundle paths to fetch for it; addresses that match no
		/// design-table row are grouped under "platformlobby".
		/// </summary>
		private Dictionary<string, List<string>> _splitLoadList;
		/// <summary>
		/// Shared by every request of one DownloadSplitAB call and set back to zero when it reaches
		/// that scene's list size.
		/// </summary>
		private int _splitDownloadCount;

		/// <summary>
		/// Each pair holds a finished-callback counter and the batch size fixed when the batch
		/// starts; progress is their ratio, and the counter resets to zero when the two are equal.
		/// </summary>
		private int downloadCount;
		private int firstDownloadFilesCount;

		private int mmDownloadCount;
		private int mmAllDownloadFilesCount;

		private int roleListDownloadCount;
		private int roleListDownloadFilesCount;

		/// <summary>
		/// Values are bundle versions. Each sort call replaces it from ClientPrefs, and it is
		/// written back whenever a batch completes.
		/// </summary>
		private Dictionary<string, int> _downlaodDic; // 已经下载完的assetbundle(已经完整包)

		/// <summary>
		/// Only ever set to true here, by CbDownloadSplitAB on a request error; while true,
		/// DownloadSplitAB sends no requests.
		/// </summary>
		public bool IsDownloadSplitABFailed {
			get;
			private set;
		}

		/// <summary>
		/// Set when a batch starts and cleared after the batch's completion action runs, or at once
		/// by DownloadMMHalfAB when it has nothing to fetch.
		/// </summary>
		public bool IsDownloading {
			get;
			private set;
		}

        /// <summary>
        /// Creates empty containers so every method can run before any sort without null checks.
        /// </summary>
        private void Awake()
        {
			_adLoadingList = new List<string>();
			_designLoadingList = new List<string>();
			_bgmLoadingList = new List<string>();
			_soundLoadingList = new List<string>();
			_voiceLoadingList = new List<string>();
			_mmFullLoadingList = new List<string>();
			_mmHalfLoadingList = new List<string>();
			_mmIngameLoadingList = new List<string>();
			_otherLoadingList = new List<string>();
			_downlaodDic = new Dictionary<string, int>();

			_splitLoadList = new Dictionary<string, List<string>>();
			_splitDownloadCount = 0;

			IsDownloadSplitABFailed = false;
			IsDownloading = false;
        }

		/// <summary>
		/// assetbundle需要下载的文件分类
		/// </summary>
		public void AssetBundleSort()
		{
			// Reloads saved versions first, so bundles already current are skipped and everything
			// else is sorted into exactly one list.
			List<string> assetBundleList = SingletonBase<AssetsAgent>.Instance.GetAllDownloadObjectAddress();
			string downlaodJson = ClientPrefs.DownLoadData;
			// A missing or empty saved value means nothing has been recorded yet.
			if (downlaodJson != null && !downlaodJson.Equals(string.Empty)) {
				_downlaodDic = JsonConvert.DeserializeObject<Dictionary<string, int>>(downlaodJson);
			} else {
				_downlaodDic = new Dictionary<string, int>();
			}
			
			for (int i = 0; i < assetBundleList.Count; i++) {
				string address = assetBundleList [i];

				AssetBundleInfo info = SingletonBase<AssetsAgent>.Instance.GetAssetBundleInfo (address);
				// 已经下载完的文件
				if (_downlaodDic.ContainsKey (address)) {
					int version = _downlaodDic [address];
					// Only an exact version match skips the bundle; for example, a stored 3
					// against a current 4 queues it again, and so does a stored value higher than
					// the current one.
					if (version == info.Version) {
						continue;
					}
				}

				if (address.Contains(BgmKeyWord)) {
					_bgmLoadingList.Add (address);
				} else if (address.Contains(SoundKeyWord)) {
					_soundLoadingList.Add (address);
				} else if (address.Contains(VoiceKeyWord)) {
					_voiceLoadingList.Add (address);
				} else if (address.Contains(DesignKeyWord)) {
					_designLoadingList.Add (address);
				} else if (address.Contains(AdKeyWord)) {
					_adLoadingList.Add (address);
				} else if (address.Contains(MMHalfKeyWord)) {
					_mmHalfLoadingList.Add (address);
				} else if (address.Contains(MMFullkeyWord)) {
					_mmFullLoadingList.Add (address);
				} else if (address.Contains(MMInGameKeyWord)) {
					_mmIngameLoadingList.Add (address);
				} else {
					_otherLoadingList.Add (address);
				}
			}
		}

		/// <summary>
		/// 下载拆分ab分类
		/// </summary>
		public void ABDownloadSplitSort(Action cb)
		{
			// Runs as a coroutine because the design table loads over several frames; cb is called
			// only after grouping finishes.
			StartCoroutine (DoABDownloadSplitSort (cb));
		}

		private IEnumerator DoABDownloadSplitSort(Action cb)
		{
			List<string> allABOriginData = SingletonBase<AssetsAgent>.Instance.GetAllDownloadObjectOriginalAddress ();
			
			string downlaodJson = ClientPrefs.DownLoadData;
			
			if (downlaodJson != null && !downlaodJson.Equals(string.Empty)) {
				_downlaodDic = JsonConvert.DeserializeObject<Dictionary<string, int>>(downlaodJson);
			} else {
				_downlaodDic = new Dictionary<string, int>();
			}

			// Requests the table here, then the loop below polls for it.
			SingletonBase<DesignTableManager>.Instance.AddPreloadDesignTable (DesignDownloadSplit, true);

			AbDownloadSplitDesignTable design = null;
			// Polls once per frame with no limit, so the coroutine keeps waiting for as long as
			// the table is unavailable.
			while (design == null)
			{
				design = SingletonBase<DesignTableManager>.Instance.GetDesignTable<AbDownloadSplitDesignTable>();
				yield return null;
			}
			Dictionary<string, int> dataNames = new Dictionary<string, int> ();
			
			foreach (int id in design.GetAllID())
			{
				AbDownloadSplitDesignData data = design.GetDesignData(id);
				// The key is data_name followed directly by external_name and is compared with the
				// last path segment of each address; a repeated key makes Dictionary.Add throw.
				string dataName = string.Format ("{0}{1}", data.data_name, data.external_name);
				dataNames.Add (dataName, id); 
			}
			
			for (int i =0; i<allABOriginData.Count; i++) {
				// 处理数据
				bool added = false;
				// LastIndexOf returns -1 when there is no slash, so adding one gives 0 and the
				// whole address is used as the key.
				string loadDataName = allABOriginData[i].Substring (allABOriginData[i].LastIndexOf("/")+1);
				if (dataNames.ContainsKey (loadDataName)) {
					int id = dataNames[loadDataName];
					AbDownloadSplitDesignData data = design.GetDesignData(id);
					// Because this continue skips the fallback below, a row with an empty scene
					// field leaves its bundle out of every scene list, platformlobby included.
					if (data.scene == string.Empty) {
						continue;
					}
					// The scene field is split on commas without trimming, so "a, b" yields "a"
					// and " b"; the bundle is added under each name at most once.
					List<string> sceneNames = new List<string> (data.scene.Split(','));
					for (int j =0; j< sceneNames.Count; j++) {
						string sceneName = sceneNames[j];
						if (!_splitLoadList.ContainsKey (sceneName)) {
							_splitLoadList.Add (sceneName, new List<string> ());
						}
						// Lists hold mapped paths rather than original addresses, and those mapped
						// paths are what DownloadSplitAB requests and what _downlaodDic uses as
						// keys.
						string mappingPath = SingletonBase<AssetsAgent>.Instance.GetAssetMappingPath(allABOriginData[i]);
						if (!_splitLoadList[sceneName].Contains(mappingPath)) {
							_splitLoadList[sceneName].Add (mappingPath);
						}
					}
					added = true;
				}
				
				if (!added)
				{
					if (!_splitLoadList.ContainsKey ("platformlobby")) {
						_splitLoadList.Add ("platformlobby", new List<string> ());
					}
					string mappingPath = SingletonBase<AssetsAgent>.Instance.GetAssetMappingPath(allABOriginData[i]);
					if (!_splitLoadList["platformlobby"].Contains(mappingPath)) {
						_splitLoadList["platformlobby"].Add (mappingPath);
					}
				}
			}
			if (cb != null)
			{
				cb();
			}
		}

		/// <summary>
		/// 读本地判断是否需要下载拆分ab
		/// </summary>
		/// <returns><c>true</c>, if is download split was checked, <c>false</c> otherwise.</returns>
		public bool CheckIsDownloadSplit(string sceneName)
		{
			// Returns true when the scene has no entries; otherwise returns false at the first
			// path whose stored version is missing or differs from the current one.
			if (!_splitLoadList.ContainsKey (sceneName) || _splitLoadList[sceneName].Count == 0) {
				return true;
			}

			for (int i = 0; i < _splitLoadList [sceneName].Count; ++i) {
				string address = _splitLoadList [sceneName] [i];
				if (!_downlaodDic.ContainsKey (address)) {
					return false;
				} else {
					AssetBundleInfo info = SingletonBase<AssetsAgent>.Instance.GetAssetBundleInfo (address);
					if (_downlaodDic [address] != info.Version) {
						return false;
					}
				}
			}
			return true;
		}

		public void DumpDownloadSplit(string sceneName)
		{
			// Logs the path count as a warning, then each mapped path at info level.
			Debug.LogWarningFormat ("{0}", _splitLoadList.ContainsKey (sceneName) && _splitLoadList[sceneName] != null ? _splitLoadList[sceneName].Count : 0);
			if (_splitLoadList.ContainsKey (sceneName) && _splitLoadList[sceneName] != null)
			{
				for (int i = 0; i < _splitLoadList[sceneName].Count; ++i) {
					string mappingPath = _splitLoadList[sceneName][i];
					TitanUtil.Log.Info(mappingPath);
				}
			}
		}

		/// <summary>
		/// 下载拆分ab
		/// </summary>
		public void DownloadSplitAB(string sceneName, Action cb)
		{
			// With nothing to fetch, fills the bar if it is showing and calls cb before returning.
			if (!_splitLoadList.ContainsKey (sceneName) || _splitLoadList[sceneName].Count == 0) {
				if (SingletonBase<SceneGlobal>.Instance.PanelLoadingBar.IsActive) {
					SingletonBase<SceneGlobal>.Instance.PanelLoadingBar.UpdateProgressBar(1.0f);
				}
				cb();
				return;
			}
			
			// Every path in the scene list is requested, whether or not it is already current, and
			// CbDownloadSplitAB counts the replies.
			IsDownloading = true;
			for (int i = 0; i < _splitLoadList[sceneName].Count; ++i)
			{
				string mappingPath = _splitLoadList[sceneName][i];
				
				// The callback reads these by position: [0] path, [1] completion action, [2] scene
				// name.
				object[] customData = new object[] {mappingPath, cb, sceneName};

			// After a failure has been flagged, the rest of the loop sends no requests.
			if (IsDownloadSplitABFailed == false)
			{
				SingletonBase<AssetsAgent>.Instance.DownloadObjectRequest(mappingPath, CbDownloadSplitAB
					, customData);
			}
			}
		}

		private void CbDownloadSplitAB(object obj, AssetException assetException, object[] args)
		{
			// An error returns before the counter moves, so this batch never reaches its total, cb
			// is not called, and IsDownloading stays true.
			if (assetException != null)
			{
				IsDownloadSplitABFailed = true;
				return;
			}

			if (obj != null) {
				string address = args[0] as string;
				AssetBundleInfo info = SingletonBase<AssetsAgent>.Instance.GetAssetBundleInfo (address);
				_downlaodDic [address] = info.Version;
				SingletonBase<SceneGlobal>.Instance.PanelLoadingBar.SetDownloadText (address);
			}

			string sceneName = args [2] as string;
			
			_splitDownloadCount++;
			
			// For example, the third reply out of four paths gives 3 / 4 = 0.75.
			float progress = (float)_splitDownloadCount / _splitLoadList[sceneName].Count;
			
			SingletonBase<SceneGlobal>.Instance.PanelLoadingBar.UpdateProgressBar(progress);

			// On the last reply the counter resets and the versions are saved before cb runs;
			// IsDownloading is cleared only after cb returns, so cb still sees it as true.
			if (_splitDownloadCount == _splitLoadList[sceneName].Count) {
				_splitDownloadCount = 0;
				string downLoadData = JsonConvert.SerializeObject(_downlaodDic);
				ClientPrefs.DownLoadData = downLoadData;
				Action cb = args [1] as Action;
				cb ();
				IsDownloading = false;
			}
		}

		/// <summary>
		/// 是否拥有了更新ab 包 
		/// </summary>
		/// <returns><c>true</c>, if get new version was ised, <c>false</c> otherwise.</returns>
		public bool IsGetNewVersion()
		{
			// Reads the "platformlobby" entry directly, so it throws KeyNotFoundException unless
			// ABDownloadSplitSort has put an address there. It returns true when any stored
			// version is higher than the current one; for example, stored 5 against 4 gives true.
			for (int i =0; i < _splitLoadList["platformlobby"].Count; i++)
			{
				string address = _splitLoadList["platformlobby"][i];
				// 已经下载完的文件
				AssetBundleInfo localInfo = SingletonBase<AssetsAgent>.Instance.GetAssetBundleInfo (address);
				if ((_downlaodDic.ContainsKey (address) && _downlaodDic [address] > localInfo.Version))
				{
					return true;
				}
			}

			return false;
		}
		public void DownloadFirstLoginAB(Action CbComplete)
        {
			// Without the patch server, the bar is filled and completion is called at once.
			if (! GameRuntime.LoadAssetBundleFromPatchServer) {
				SingletonBase<SceneGlobal>.Instance.PanelLoadingBar.UpdateProgressBar(1.0f);
				CbComplete();
				return;
			}
            List<string> firstDownloadFiles = new List<string>();

			// Collects the design, ad, bgm, sound, voice and other lists; the character atlas
			// lists are handled by the role download methods.
			for (int i=0; i< _designLoadingList.Count; i++) {
				string design = _designLoadingList[i];
				firstDownloadFiles.Add (design);
			}

			for (int i=0; i<_adLoadingList.Count; i++) {
				string ad = _adLoadingList[i];
				firstDownloadFiles.Add (ad);
			}

			for (int i=0; i<_bgmLoadingList.Count; i++) {
				string bgm = _bgmLoadingList[i];
				firstDownloadFiles.Add (bgm);
			}

			for (int i=0; i< _soundLoadingList.Count; i++) {
				string sound = _soundLoadingList[i];
				firstDownloadFiles.Add (sound);
			}

			for (int i=0; i<_voiceLoadingList.Count; i++) {
				string voice = _voiceLoadingList[i];
				firstDownloadFiles.Add (voice);
			}

			for (int i=0; i< _otherLoadingList.Count; i++) {
				string other = _otherLoadingList[i];
				firstDownloadFiles.Add (other);
			}

            // The total is fixed before any request goes out, so every callback computes progress
            // against the same number.
            firstDownloadFilesCount = firstDownloadFiles.Count;
            if(firstDownloadFilesCount == 0)
            {
				SingletonBase<SceneGlobal>.Instance.PanelLoadingBar.UpdateProgressBar(1.0f);
                CbComplete();
                return;
            }
            for (int i = 0; i < firstDownloadFiles.Count; i++)
            {
                string address = firstDownloadFiles[i];
				// [0] is the address used for version recording and list removal; [1] is the
				// completion action called on the last reply.
				object[] customData = new object[] {address, CbComplete};
				SingletonBase<AssetsAgent>.Instance.DownloadObjectRequest(address, CbFirstFileDownload, customData);
            }
        }

		private void CbFirstFileDownload(object obj, AssetException assetException, object[] args)
		{
			// Reports error code 8 and returns without counting, so this batch never reaches its
			// total.
			if (assetException != null) {
				SingletonBase<SceneGlobal>.Instance.ErrorHandle(8, assetException.Message);
				return;
			}

			if (obj != null) {
				string address = (string) args[0];
				AssetBundleInfo info = SingletonBase<AssetsAgent>.Instance.GetAssetBundleInfo(address);
				_downlaodDic[address] = info.Version;
				SingletonBase<SceneGlobal>.Instance.PanelLoadingBar.SetDownloadText(address);
			}

			// Removes the address from whichever list held it, so a later call does not fetch it
			// again; ad addresses are not in this chain and remain in _adLoadingList.
			if (args.Length > 0)
			{
				string address = (string) args[0];

				if (_bgmLoadingList.Contains(address)) {
					_bgmLoadingList.Remove (address);
				} else if (_soundLoadingList.Contains(address)) {
					_soundLoadingList.Remove (address);
				} else if (_voiceLoadingList.Contains(address)) {
					_voiceLoadingList.Remove (address);
				} else if (_designLoadingList.Contains(address)) {
					_designLoadingList.Remove (address);
				} else if (_otherLoadingList.Contains(address)) {
					_otherLoadingList.Remove (address);
				}
			}
			
			downloadCount++;
			
			float progress = (float)downloadCount / firstDownloadFilesCount;
			
			SingletonBase<SceneGlobal>.Instance.PanelLoadingBar.UpdateProgressBar(progress);
			
			// Saves and completes once every reply is counted; this batch does not touch
			// IsDownloading.
			if (downloadCount == firstDownloadFilesCount) {
				downloadCount = 0;
				string downLoadData = JsonConvert.SerializeObject(_downlaodDic);
				ClientPrefs.DownLoadData = downLoadData;
				Action cb = (Action)args[1];
				cb();
			}
		}

		/// <summary>
		/// 下载角色列表中所有角色半身图
		/// </summary>
		/// <param name="dataList">Data list.</param>
		/// <param name="CbComplete">Cb complete.</param>
		public void DownloadRoleListAB(List<RoleListDatas> dataList, Action CbComplete)
		{
			// Queues the half atlas of each listed role that is still pending; roles whose atlas
			// is already fetched or was never pending are skipped.
			if (! GameRuntime.LoadAssetBundleFromPatchServer) {
				SingletonBase<SceneGlobal>.Instance.PanelLoadingBar.UpdateProgressBar(1.0f);
				CbComplete();
				return;
			}

			List<DownloadData> list = new List<DownloadData>();

			for (int i=0; i<dataList.Count; i++) {
				RoleListDatas data = dataList[i];
				
				string file = GetMMHalfFileAddress(data.RoleId);

				DownloadData downloadData = new DownloadData();
				downloadData.roleId = data.RoleId;
				if (IsMMHalfAtlasDownload(data.RoleId)) {
					continue;
				}
				
				if (_mmHalfLoadingList.Contains(file)) {
					downloadData.address = file;
					list.Add(downloadData);
				}
			}

			// Zero queued means every listed role is done, so the bar is filled and completion
			// runs at once.
			roleListDownloadFilesCount = list.Count;
			if(roleListDownloadFilesCount == 0)
			{
				SingletonBase<SceneGlobal>.Instance.PanelLoadingBar.UpdateProgressBar(1.0f);
				CbComplete();
				return;
			}
			
			IsDownloading = true;
			for (int i = 0; i < list.Count; i++)
			{
				DownloadData downloadData = list[i];
				object[] customData = new object[] {downloadData.address, CbComplete};
				SingletonBase<AssetsAgent>.Instance.DownloadObjectRequest(downloadData.address, CbRoleListFileDownload, customData);
			}
		}

		private void CbRoleListFileDownload(object obj, AssetException assetException, object[] args)
		{
			// A failed request still counts toward completion but stays pending, without its
			// version being recorded.
			if (obj != null) {
				string address = (string) args[0];
				AssetBundleInfo info = SingletonBase<AssetsAgent>.Instance.GetAssetBundleInfo(address);
				_downlaodDic[address] = info.Version;
				SingletonBase<SceneGlobal>.Instance.PanelLoadingBar.SetDownloadText(address);
			}
			
			// Only a reply with no error removes the address from the pending half list.
			if (assetException == null && args.Length > 0)
			{
				string address = (string) args[0];
				
				if (_mmHalfLoadingList.Contains(address)) {
					_mmHalfLoadingList.Remove (address);
				}
			}
			
			roleListDownloadCount++;
			
			// For example, with 4 roles queued, the second reply sets the bar to 0.5.
			float progress = (float)roleListDownloadCount / roleListDownloadFilesCount;
			
			SingletonBase<SceneGlobal>.Instance.PanelLoadingBar.UpdateProgressBar(progress);
			
			if (roleListDownloadCount == roleListDownloadFilesCount) {
				roleListDownloadCount = 0;
				string downLoadData = JsonConvert.SerializeObject(_downlaodDic);
				ClientPrefs.DownLoadData = downLoadData;
				Action cb = (Action)args[1];
				cb();
				IsDownloading = false;
			}
		}

		/// <summary>
		/// 下载选择角色中的所有资源
		/// </summary>
		public void DownloadMMAllAB(Action CbComplete)
		{
			// Queues, for every role, its half atlas and its full atlases for clothes 1 to 8 that
			// are still pending; for example, one role with the half atlas and clothes 2 and 5
			// pending gives three requests.
			if (! GameRuntime.LoadAssetBundleFromPatchServer) {
				SingletonBase<SceneGlobal>.Instance.PanelLoadingBar.UpdateProgressBar(1.0f);
				CbComplete();
				return;
			}

			List<DownloadData> list = new List<DownloadData>();
			
			List<RoleInfo> playerList = RoleFormDatas.AllRoleList();
			for (int i=0; i<playerList.Count; i++) {
				RoleInfo roleInfo = playerList[i];
				string file = GetMMHalfFileAddress(roleInfo.id);
				if (_mmHalfLoadingList.Contains(file)) {
					DownloadData data = new DownloadData();
					data.address = file;
					data.roleId = roleInfo.id;
					list.Add(data);
				}
				
				for (int j=1; j<=8; j++) {
					string fileFull = GetMMFullFileAddress(roleInfo.id, j);
					if (_mmFullLoadingList.Contains(fileFull)) {
						DownloadData data = new DownloadData();
						data.address = fileFull;
						data.roleId = roleInfo.id;
						data.clothesId = j;
						list.Add(data);
					}
				}
			}

			mmAllDownloadFilesCount = list.Count;
			if(mmAllDownloadFilesCount == 0)
			{
				SingletonBase<SceneGlobal>.Instance.PanelLoadingBar.UpdateProgressBar(1.0f);
				CbComplete();
				return;
			}
			
			IsDownloading = true;
			for (int i = 0; i < list.Count; i++)
			{
				DownloadData data = list[i];
				object[] customData = new object[] {data.address, CbComplete};
				SingletonBase<AssetsAgent>.Instance.DownloadObjectRequest(data.address, CbMMAllFileDownload, customData);
			}
		}

		private void CbMMAllFileDownload(object obj, AssetException assetException, object[] args)
		{
			// Reports error code 1 and returns without counting, so completion and the
			// IsDownloading reset do not happen for this batch.
			if (assetException != null) {
				SingletonBase<SceneGlobal>.Instance.ErrorHandle(1,assetException.Message);
				return;
			}
			
			if (obj != null) {
				string address = (string) args[0];
				AssetBundleInfo info = SingletonBase<AssetsAgent>.Instance.GetAssetBundleInfo(address);
				_downlaodDic[address] = info.Version;
				SingletonBase<SceneGlobal>.Instance.PanelLoadingBar.SetDownloadText(address);
			}

			if (args.Length > 0)
			{
				string address = (string) args[0];
				
				// An address is in at most one of these lists, so one removal is enough.
				if (_mmHalfLoadingList.Contains(address)) {
					_mmHalfLoadingList.Remove (address);
				} else if (_mmFullLoadingList.Contains(address)) {
					_mmFullLoadingList.Remove (address);
				}
			}
			
			mmDownloadCount++;
			
			float progress = (float)mmDownloadCount / mmAllDownloadFilesCount;
			
			SingletonBase<SceneGlobal>.Instance.PanelLoadingBar.UpdateProgressBar(progress);
			
			if (mmDownloadCount == mmAllDownloadFilesCount) {
				mmDownloadCount = 0;
				string downLoadData = JsonConvert.SerializeObject(_downlaodDic);
				ClientPrefs.DownLoadData = downLoadData;
				Action cb = (Action)args[1];
				cb();
				IsDownloading = false;
			}
		}


		/// <summary>
		/// 下载默认角色中的所有资源
		/// </summary>
		public void DownloadMMHalfAB(int roleId, Action CbComplete)
		{
			// A single-request path with no counter; unlike the batch methods, it does not touch
			// the bar when skipping.
			if (! GameRuntime.LoadAssetBundleFromPatchServer) {
				CbComplete();
				return;
			}
			string file = GetMMHalfFileAddress(roleId);
			IsDownloading = true;
			// Requests only when the atlas is still pending; otherwise it logs a warning and
			// completes at once.
			if (_mmHalfLoadingList.Contains(file)) {
				object[] customData = new object[] {file, CbComplete};
				SingletonBase<AssetsAgent>.Instance.DownloadObjectRequest(file, CbMMHalfFileDownload, customData);
			} else {
				IsDownloading = false;
				string str = string.Format("MM Half AssetBundle not have {0} to download!", file);
				Debug.LogWarning (str);
				CbComplete();
			}
		}

		private void CbMMHalfFileDownload(object obj, AssetException assetException, object[] args)
		{
			// On error it reports code 2 and returns, so CbComplete is not called and
			// IsDownloading stays true.
			if (assetException != null) {
				SingletonBase<SceneGlobal>.Instance.ErrorHandle(2,assetException.Message);
				return;
			}
			
			if (obj != null) {
				string address = (string) args[0];
				AssetBundleInfo info = SingletonBase<AssetsAgent>.Instance.GetAssetBundleInfo(address);
				_downlaodDic[address] = info.Version;
			}
			
			if (args.Length > 0)
			{
				string address = (string) args[0];
				
				if (_mmHalfLoadingList.Contains(address)) {
					_mmHalfLoadingList.Remove (address);
				}
			}
			
			// Saves after this one request, since no other reply is pending.
			string downLoadData = JsonConvert.SerializeObject(_downlaodDic);
			ClientPrefs.DownLoadData = downLoadData;
			
			Action cb = (Action)args[1];
			cb();
			IsDownloading = false;
		}

		/// <summary>
		/// 选择角色时下载角色多装备界面资源
		/// </summary>
		public void DownloadMMFullAB(int roleId, int clothesId, Action CbComplete)
		{
			// Requests the atlas without checking the pending full list, so a bundle that is
			// already current is fetched again.
			if (! GameRuntime.LoadAssetBundleFromPatchServer) {
				CbComplete();
				return;
			}

			string file = GetMMFullFileAddress(roleId, clothesId);
			
			object[] customData = new object[] {file, CbComplete};
			IsDownloading = true;
			SingletonBase<AssetsAgent>.Instance.DownloadObjectRequest(file, CbMMFullFileDownload, customData);
		}

		private void CbMMFullFileDownload(object obj, AssetException assetException, object[] args)
		{
			if (assetException != null) {
				// Reports code 1 and returns, so the completion action is not called.
				SingletonBase<SceneGlobal>.Instance.ErrorHandle(1,assetException.Message);
				return;
			}
			
			if (obj != null) {
				string address = (string) args[0];
				AssetBundleInfo info = SingletonBase<AssetsAgent>.Instance.GetAssetBundleInfo(address);
				_downlaodDic[address] = info.Version;
		    }
			
			if (args.Length > 0)
			{
				string address = (string) args[0];
				
				if (_mmFullLoadingList.Contains(address)) {
					_mmFullLoadingList.Remove (address);
				}
			}
			
			string downLoadData = JsonConvert.SerializeObject(_downlaodDic);
			ClientPrefs.DownLoadData = downLoadData;
			
			Action cb = (Action)args[1];
			cb();
			IsDownloading = false;
		}

		/// <summary>
		/// 是否角色资源已全下载
		/// </summary>
		public bool IsAllMMAtlasDownload()
		{
			// Returns false at the first missing atlas. Half atlases are judged by the pending
			// list and full atlases by their stored version.
			List<RoleInfo> playerList = RoleFormDatas.AllRoleList();
			for (int i=0; i<playerList.Count; i++) {
				RoleInfo roleInfo = playerList[i];
				if (! IsMMHalfAtlasDownload(roleInfo.id)) {
					return false;
				}
				
				for (int j=1; j<=8; j++) {
					if (! IsMMFullAtlasDownload(roleInfo.id, j)) {
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Absent from the pending list counts as downloaded, so this also returns true before
		/// AssetBundleSort has run.
		/// </summary>
		public bool IsMMHalfAtlasDownload(int roleId)
		{
			string file = GetMMHalfFileAddress(roleId);
			if (_mmHalfLoadingList.Contains(file)) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// True only when the stored version equals the current version AssetsAgent reports.
		/// </summary>
		public bool IsMMFullAtlasDownload(int roleId, int clothesId)
		{
			string file = GetMMFullFileAddress(roleId, clothesId);

			AssetBundleInfo info = SingletonBase<AssetsAgent>.Instance.GetAssetBundleInfo(file);
			// 已经下载完的文件
			if (_downlaodDic.ContainsKey (file) && _downlaodDic [file] == info.Version) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Adds 2.0 for each pending half atlas and 0.5 for each full atlas not yet current; for
		/// example, one role with its half atlas and three full atlases missing gives 2.0 + 1.5 =
		/// 3.5.
		/// </summary>
		public float DownloadAllMMSize()
		{
			List<RoleInfo> playerList = RoleFormDatas.AllRoleList();
			float size = 0;
			for (int i=0; i<playerList.Count; i++) {
				RoleInfo roleInfo = playerList[i];
				if (! IsMMHalfAtlasDownload(roleInfo.id)) {
					size += 2.0f;
				}
				
				for (int j=1; j<=8; j++) {
					if (! IsMMFullAtlasDownload(roleInfo.id, j)) {
						size += 0.5f;
					}
				}
			}
			return size;
		}

		private string GetMMHalfFileAddress(int roleId)
		{
			string file = string.Empty;
			// The lowercased atlas name comes from GameFunc.GetAtlasName with the HALF type and 0
			// as its last argument.
			file = string.Format("ngui/atlases/character/half/{0}.unity3d", GameFunc.GetAtlasName (GameFunc.RoleAtlasType.HALF, roleId, 0).ToLower ());
			return file;
		}

		private string GetMMFullFileAddress(int roleId, int clothesId)
		{
			string file = string.Empty;
			// ToLower runs on the format string, so role 12 with clothes 3 gives
			// "ngui/atlases/character/full/mm_full_12_3.unity3d"; this must match the addresses
			// AssetBundleSort puts in the full list.
			string name = string.Format("MM_full_{0}_{1}".ToLower(), roleId, clothesId);
			file = string.Format("ngui/atlases/character/full/{0}.unity3d", name);
			return file;
		}
		
		/// <summary>
		/// Pairs an address with its role and clothes ids; only the address is read when requests
		/// are sent.
		/// </summary>
		private class DownloadData
		{
			public string address;
			public int roleId;
			public int clothesId;
		}
    }
}
