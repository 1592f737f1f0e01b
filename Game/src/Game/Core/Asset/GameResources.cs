/*
 * Keeps loaded assets and downloaded files in string-keyed caches with reference counts. Entries
 * move between a used table and an unused table, and each unused entry carries the time it became
 * unused. AssetsManager.GetObject and GetDownloadFile answer from the cache when they can. On a
 * miss they queue the callback per uri and ask AssetsAgent to load, and the completion callbacks
 * store the result and fire the whole queue once. UnloadUnusedAssets moves entries with no count
 * to the unused table and drops those unused for longer than AssetDefine.unusedAssetLifeTime.
 * HandlingFileUnit instances share a static, counted table of FileLoaders, and HandlingFileInfo
 * groups pending load requests by file name.
 */
using System;
using System.Collections.Generic;
using ResourceCache;
using UnityEngine;
using Game.Core.Common;
using Game.Core.Util;
using TitanUtil;

namespace Game.Core.Asset
{
	/// <summary>
	/// 处理文件的信息
	/// </summary>
	sealed class HandlingFileInfo
	{
		/// <summary>
		/// Stores a file's addresses, the flag exposed as LoadFromRes, and the pending load
		/// requests grouped by file name.
		/// </summary>
		public HandlingFileInfo(FileAddresses fileAddress, bool fromres)
		{
			_fileAddresses = fileAddress;
			_loadFromRes = fromres;
			_fileName2LoadFile = new Dictionary<string, List<LoadFile>>(); 
		}

		/// <summary>
		/// The finalizer only drops references, and it runs whenever the garbage collector
		/// finalizes the object, not at a fixed point.
		/// </summary>
		~HandlingFileInfo()
		{
			_fileAddresses = null;
			_fileName2LoadFile.Clear();
			_fileName2LoadFile = null;
		}

		public string Address
		{
			// Reads through _fileAddresses, so FileAddresses must be non-null whenever Address is
			// read.
			get { return _fileAddresses.RealAddress; }
		}

		public FileAddresses FileAddresses
		{
			get { return _fileAddresses; }
			set { _fileAddresses = value; }
		}

		public Dictionary<string, List<LoadFile>> FileName2LoadFile
		{
			get{ return _fileName2LoadFile; }
		}

		public bool LoadFromRes
		{
			get { return _loadFromRes; }
		}

		/// <summary>
		/// Requests for the same file name pile up in one list in call order; two calls with "a"
		/// give one key holding two LoadFile entries.
		/// </summary>
		public void AddLoadFile(string fileName, Type type, AssetsAgent.CbHandleFileComplete cb, object[] args)
		{
			if(!_fileName2LoadFile.ContainsKey(fileName))
			{
				_fileName2LoadFile[fileName] = new List<LoadFile>();
			}

			LoadFile lf = new LoadFile();
			lf.type = type;
			lf.cb = cb;
			lf.args = args;

			_fileName2LoadFile[fileName].Add(lf);
		}

		/// <summary>
		/// Each call copies the keys, returns the entry at _idx and advances, and nothing is
		/// removed. With keys a and b it returns a, then b, then default(KeyValuePair) with null
		/// Key and Value. _idx is never reset, so the entries can be walked only once.
		/// </summary>
		public KeyValuePair<string, List<LoadFile>> DequeueFileName2LoadFiles()
		{
			if(_idx < _fileName2LoadFile.Count)
			{
				List<string> keys = new List<string>(_fileName2LoadFile.Keys);
				
				string key = keys[_idx];
				
				_idx ++;

				return new KeyValuePair<string, List<LoadFile>>(key, _fileName2LoadFile[key]);
			}

			return new KeyValuePair<string, List<LoadFile>>();
		}

		FileAddresses _fileAddresses = null;
		
		Dictionary<string, List<LoadFile>> _fileName2LoadFile = null;
		
		bool _loadFromRes = true;
		
		/// <summary>
		/// Cursor used by DequeueFileName2LoadFiles.
		/// </summary>
		int _idx = 0;
	}

	/// <summary>
	/// 处理文件的控制器
	/// </summary>
	sealed class HandlingFileUnit
	{
		/// <summary>
		/// 加载类型
		/// </summary>
		public enum LoadType
		{
			/// <summary>
			/// Chooses which FileLoader call SetNewFileLoader uses to start a new load.
			/// </summary>
			LoadAsset = 0,
			
			LoadWWW,
			
			LoadFromCache,
		}
		
		public HandlingFileUnit()
		{
			
		}
		
		/// <summary>
		/// 当前的fileloader
		/// </summary>
		public FileLoader CurFileLoader
		{
			get { return _fileLoader; }
		}

		/// <summary>
		/// 当前处理文件的信息
		/// </summary>
		public HandlingFileInfo CurHandlingFileInfo
		{
			get{ return _handlingFileInfo; }
			set 
			{
				if(_handlingFileInfo != value)
					_handlingFileInfo = value;
			}
		}

		/// <summary>
		/// 上次进度
		/// </summary>
		public float LastProgress
		{
			get{ return _progress; }
			set
			{
				if(_progress != value)
					_progress = value;
			}
		}
		
		/// <summary>
		/// 等待时间
		/// </summary>
		public float WaitTime
		{
			get { return _waitTime; }
			set { _waitTime = value; }
		}

		/// <summary>
		/// 当前状态
		/// </summary>
		public LoadFileState CurState
		{
			get { return _state; }
			set { _state = value; }
		}

		/// <summary>
		/// 设置加载文件信息
		/// </summary>
		/// <param name="info">Info.</param>
		public void SetHandlingFileIndo(HandlingFileInfo info)
		{
			// Unlike the CurHandlingFileInfo setter, this keeps an info that is already set and
			// ignores the new one.
			if(_handlingFileInfo == null)
				_handlingFileInfo = info;

		}

		/// <summary>
		/// Builds the shared key "path_version", so path "ui/a" with version 3 gives "ui/a_3". An
		/// existing loader under that key is reused and no new load starts. Otherwise a new loader
		/// starts by LoadType, and any value other than LoadAsset or LoadWWW falls to
		/// LoadFromCache.
		/// </summary>
		public void SetNewFileLoader(string path, Type t, int version, LoadType lt)
		{
			string fileLoaderKey = string.Format("{0}_{1}", path, version);
			
			if(_dependencyLoaders.ContainsKey(fileLoaderKey))
			{
				_fileLoader = _dependencyLoaders[fileLoaderKey];
			}
			else
			{
				_fileLoader = new FileLoader();
				
				if(lt == LoadType.LoadAsset)
				{
					_fileLoader.LoadAsset(path, t);
				}
				else if(lt == LoadType.LoadWWW)
				{
					_fileLoader.LoadWWW(path);
				}
				else
				{
					_fileLoader.LoadFromCache(path, version);
				}
			}
			
			// Registration rebuilds the key from loader.Path, so it matches the lookup key only
			// when that Path equals path.
			SetStaticDependencyLoaderAndSelf(_fileLoader, version);
		}

		/// <summary>
		/// 清理当前的fileLoader
		/// </summary>
		public void ClearFileLoader()
		{
			// fileloader是无法立即清理掉的 暂时存储起来晚点再清理
			if(_selfLoaders.Count > 0)
			{
				// Each key this unit registered lowers the shared count once. If two units share
				// "x_1" with count 2, the first clear leaves 1 and keeps the loader; the second
				// drops it to 0, calls Unload(false) and removes both entries.
				for(int i=0; i<_selfLoaders.Count; i++)
				{
					string key = _selfLoaders[i];
					
					_dependencyLoaderCount[key]--;
					if(_dependencyLoaderCount[key] < 1)
					{
						_dependencyLoaders[key].Unload(false);
						_dependencyLoaders.Remove(key);
						_dependencyLoaderCount.Remove(key);
					}
				}
				
				// Emptying the list keeps a second ClearFileLoader call from lowering the counts
				// again.
				_selfLoaders.Clear();
			}
			
			// Only this unit's reference is dropped; the loader may stay alive in the shared table
			// for other units.
			_fileLoader = null;
		}
		
		/// <summary>
		/// The loader already stored under a key wins over a new one. Every call adds one to the
		/// count and one entry to _selfLoaders, and a later ClearFileLoader must balance it.
		/// </summary>
		void SetStaticDependencyLoaderAndSelf(FileLoader loader, int version)
		{
			string key = string.Format("{0}_{1}", loader.Path, version);
			
			if(!_dependencyLoaders.ContainsKey(key))
			{
				_dependencyLoaders[key] = loader;
			}
			
			if(!_dependencyLoaderCount.ContainsKey(key))
			{
				_dependencyLoaderCount[key] = 0;
			}
			
			_dependencyLoaderCount[key]++;
			
			_selfLoaders.Add(key);
		}
		
		/// <summary>
		/// Static, so counts cover registrations from all HandlingFileUnit instances.
		/// </summary>
		static Dictionary<string, int> _dependencyLoaderCount = new Dictionary<string, int>();
		
		static Dictionary<string, FileLoader> _dependencyLoaders = new Dictionary<string, FileLoader>();
		
		/// <summary>
		/// Keys this instance registered, one entry per registration, so duplicates are possible.
		/// </summary>
		List<string> _selfLoaders = new List<string>();
		
		FileLoader _fileLoader = null;
		
		HandlingFileInfo _handlingFileInfo = null;
		
		float _progress = 0;
		
		float _waitTime = 0;
		
		/// <summary>
		/// Starts at the LoadFileState value 0.
		/// </summary>
		LoadFileState _state = 0;
	}
	
	/// <summary>
	/// assets manager
	/// </summary>
	public class AssetsManager : SingletonBase<AssetsManager>
	{
		/// <summary>
		/// get obj or get file 回调定义
		/// </summary>
		public delegate void CbGetObjectOrGetFile(AssetData assetData, AssetException assetException, object[]args);
		/// <summary>
		/// 获得文件有dependency标记的文件在这里
		/// </summary>
		Dictionary<string, AssetCacheData> _usedassetsCache = null;
		/// <summary>
		/// 未使用的asset资源缓存
		/// </summary>
		Dictionary<string, UnusedAsset> _unusedAssetsCache = null;
		/// <summary>
		/// key == uri 
		/// get object or get file 组合回调
		/// </summary>
		Dictionary<string, GetObjectOrGetFileCbsAndArgs> _getObjOrGetFile2Cbs = null;
		/// <summary>
		/// assets引用计数缓存  key == uri, value = ref count
		/// </summary>
		Dictionary<string, int> _assetRefCount = null;
		
		/// <summary>
		/// 激活获得asset bundle
		/// </summary>
		/// <param name="assetUri">Asset uri.</param>
		/// <param name="cb">Cb.</param>
		/// <param name="args">Arguments.</param>
		public void GetDownloadFile(AssetUri assetUri, CbGetObjectOrGetFile cb, params object[] args)
		{
			// A cache hit calls cb at once and returns. Every miss sends a DownloadFileRequest,
			// even when callbacks for the same uri are already queued, and the first completion
			// fires and removes the whole queue.
			if (GetObjectFromCache(true, assetUri, cb, args)) { return; }
			
			string uri = assetUri.ToString();
			if (!_getObjOrGetFile2Cbs.ContainsKey(uri))
			{
				_getObjOrGetFile2Cbs[uri] = new GetObjectOrGetFileCbsAndArgs();
			}
			
			_getObjOrGetFile2Cbs[uri].Add(cb, args);
			
			AssetsAgent.Instance.DownloadFileRequest(assetUri.Address, 
			                                         assetUri.FileName,
			                                         assetUri.FileType,
			                                         CbDoDownloadFileFinish, 
			                                         new object[]{ assetUri });
		}
		
		/// <summary>
		/// The object cache key includes the bundle version; if AssetsAgent has no bundle info, the
		/// cache check fails and a load is started.
		/// </summary>
		public void GetObject(AssetUri assetUri, CbGetObjectOrGetFile cb, params object[] args)
		{
			if (GetObjectFromCache(false, assetUri, cb, args)) { return; }
			
			LoadObject(assetUri, cb, args);
		}
		
		public void IncreaseAssetRefCount(AssetData assetData)
		{
			IncreaseAssetRefCount(assetData.Uri);
		}
		/// <summary>
		/// Takes the cache key, which is the key that ReturnObject and the completion callbacks
		/// pass into AssetData. An unused entry moves back to the used table before counting, and
		/// the first increase sets the count to 1.
		/// </summary>
		public void IncreaseAssetRefCount(string assetUri)
		{
			if (!_usedassetsCache.ContainsKey(assetUri) && !_unusedAssetsCache.ContainsKey(assetUri)) 
			{
				TitanUtil.Log.Warn("Increase asset({0}) ref count error, beacuse it is not in cache.", assetUri);
				return; 
			}
			
			if (_unusedAssetsCache.ContainsKey(assetUri))
			{
				UnusedAsset asset = _unusedAssetsCache[assetUri];
				_usedassetsCache[assetUri] = asset.AssetCacheData;
				_unusedAssetsCache[assetUri] = null;
				_unusedAssetsCache.Remove(assetUri);
			}
			
			if (_assetRefCount.ContainsKey(assetUri)) 
			{ 
				_assetRefCount[assetUri]++; 
			}
			else
			{
				_assetRefCount[assetUri] = 1; 
			}
		}

		public void DecreaseAssetRefCount(AssetData assetData)
		{
			DecreaseAssetRefCount(assetData.Uri);
		}
		
		/// <summary>
		/// Only used entries count. Count 2 becomes 1 and is stored; count 1 drops the count and
		/// moves the entry to the unused table with a fresh timestamp, which starts its lifetime.
		/// An entry with no count moves straight to the unused table after an error log.
		/// </summary>
		public void DecreaseAssetRefCount(string assetUri)
		{
			if (!_usedassetsCache.ContainsKey(assetUri))
			{
				TitanUtil.Log.Warn("Decrease asset({0}) ref count error, beacuse it is not in cache.", assetUri);
				
				return;
			}
			
			if (_assetRefCount.ContainsKey(assetUri))
			{
				int val = _assetRefCount[assetUri];
				--val;
				if (val <= 0)
				{
					_assetRefCount.Remove(assetUri);
					
					AssetCacheData assetCache = _usedassetsCache[assetUri];
					_usedassetsCache[assetUri] = null;
					_usedassetsCache.Remove(assetUri);
					
					_unusedAssetsCache[assetUri] = new UnusedAsset(assetCache);
				}
				else
				{
					_assetRefCount[assetUri] = val;
				}
			}
			else
			{
				DebugTracer.Error(DebugTracer.KEY_ERROR, "The asset({0}) is not record ref count.", assetUri);
				
				AssetCacheData assetCache = _usedassetsCache[assetUri];
				_usedassetsCache[assetUri] = null;
				_usedassetsCache.Remove(assetUri);
				_unusedAssetsCache[assetUri] = new UnusedAsset(assetCache);
			}
		}

		public void EnforceReleaseAsset(AssetData assetData)
		{
			EnforceReleaseAsset(assetData.Uri);
		}

		/// <summary>
		/// Checks both tables on their own. ReleaseObject handles only a few types; when it
		/// refuses, the entry is put back unchanged. The warning is logged whenever the key is not
		/// in the unused table, even if the used entry was just released.
		/// </summary>
		public void EnforceReleaseAsset(string assetUri)
		{
			// 查询使用过的缓存
			{
				if (_usedassetsCache.ContainsKey(assetUri))
				{
					AssetCacheData assetCache = _usedassetsCache[assetUri];
					_usedassetsCache[assetUri] = null;
					if (ReleaseObject(assetCache.Asset as UnityEngine.Object))
					{
						_usedassetsCache.Remove(assetUri);

						if (_assetRefCount.ContainsKey(assetUri))
						{
							_assetRefCount.Remove(assetUri);
						}
					}
					else
					{
						_usedassetsCache[assetUri] = assetCache;
					}
				}
			}
			
			// 查看未使用过的缓存
			{
				if (_unusedAssetsCache.ContainsKey(assetUri))
				{
					UnusedAsset asset = _unusedAssetsCache[assetUri];
					_unusedAssetsCache[assetUri] = null;
					if (ReleaseObject(asset.AssetCacheData.Asset as UnityEngine.Object))
					{
						_unusedAssetsCache.Remove(assetUri);
					}
					else
					{
						_unusedAssetsCache[assetUri] = asset;
					}
				}
				else
				{
					Log.Warn("no this uri : " + assetUri);
				}
			}
		}

		public int GetAssetRefCount(AssetData assetData)
		{
			return GetAssetRefCount(assetData.Uri);
		}

		/// <summary>
		/// Unused entries and unknown keys both report 0.
		/// </summary>
		public int GetAssetRefCount(string assetUri)
		{
			if (!_usedassetsCache.ContainsKey(assetUri)) { return 0; }
			if (!_assetRefCount.ContainsKey(assetUri)) { return 0; }
			
			return _assetRefCount[assetUri];
		}

		/// <summary>
		/// 释放所有的未使用的资源
		/// </summary>
		/// <param name="enforeUnload">If set to <c>true</c> enfore unload.</param>
		public void UnloadUnusedAssets(bool enforeUnload = false)
		{
			// 使用中引用计数<=0的放入未使用
			{
				// Used entries with no count or a count <= 0 move to the unused table, stamped
				// now. They cannot expire in this same call unless unusedAssetLifeTime is <= 0.
				List<string> keys = new List<string>(_usedassetsCache.Keys);
				
				for (int i = 0; i < keys.Count; ++i)
				{
					string key = keys[i];
					
					if (!_assetRefCount.ContainsKey(key) || _assetRefCount[key] <= 0)
					{
						AssetCacheData assetCache = _usedassetsCache[key];
						_usedassetsCache[key] = null;
						_usedassetsCache.Remove(key);
						
						_unusedAssetsCache[key] = new UnusedAsset(assetCache);
					}
				}
			}

			// Expired keys are gathered first because removing entries inside the foreach would
			// break the enumeration.
			List<string> unloadKeys = new List<string>();
			
			// 查找使用时间满足的
			{
				// With unusedAssetLifeTime 7, an entry unused at 100.0s counts as expired from
				// 107.0s, since 7 >= 7.
				foreach (var item in _unusedAssetsCache)
				{
					// 过期
					if (Time.realtimeSinceStartup - item.Value.UnusedTime >= AssetDefine.unusedAssetLifeTime)
					{
						unloadKeys.Add(item.Key);
					}
				}
			}
			
			// 释放过期的
			{
				// Removing an entry only drops the reference. Memory is freed by
				// Resources.UnloadUnusedAssets, which runs only when something expired or
				// enforeUnload is set.
				int assetReleaseCount = 0;
				for (int i = 0; i < unloadKeys.Count; ++i)
				{
					_unusedAssetsCache[unloadKeys[i]] = null;
					_unusedAssetsCache.Remove(unloadKeys[i]);
					
					++assetReleaseCount;
				}

				// 计算发现需要释放的才释放
				if (enforeUnload || assetReleaseCount > 0)
				{
					Resources.UnloadUnusedAssets();
					System.GC.Collect();
				}
			}
		}
		

		/// <summary>
		/// 释放对象
		/// </summary>
		/// <param name="obj">Object.</param>
		public bool ReleaseObject(UnityEngine.Object obj)
		{
			// Unity's == treats destroyed objects as null. Types are matched exactly with
			// GetType(), so subclasses and a GameObject without UIAtlas return false. For an atlas
			// only its textures are unloaded: the alpha mask texture only when the material's
			// _AlphaMask tag is present, since "Nothing" is the fallback.
			if (obj == null) { return false; }
			
			if (obj.GetType() == typeof(GameObject))
			{
				GameObject go = obj as GameObject;
				UIAtlas atlas = go.GetComponent<UIAtlas>();
				if (atlas != null)
				{
					Resources.UnloadAsset(atlas.spriteMaterial.GetTexture("_MainTex"));
					
					string val = atlas.spriteMaterial.GetTag("_AlphaMask", true, "Nothing");
					if (val != "Nothing")
					{
						Resources.UnloadAsset(atlas.spriteMaterial.GetTexture("_AlphaMask"));
					}
					
					return true;
				}
			}
			else if (obj.GetType() == typeof(AudioClip) || obj.GetType() == typeof(AudioSource))
			{
				Resources.UnloadAsset(obj);
				return true;
			}
			else if (obj.GetType() == typeof(Texture) || obj.GetType() == typeof(Texture2D))
			{
				Resources.UnloadAsset(obj);
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// Pending callback queues are dropped as well, so later completions find no queue and call
		/// nobody. The forced unload then runs on empty tables.
		/// </summary>
		public void ClearAllAsset()
		{
			_usedassetsCache.Clear();
			_unusedAssetsCache.Clear();
			_getObjOrGetFile2Cbs.Clear();
			_assetRefCount.Clear();
			
			UnloadUnusedAssets(true);
		}
		/// <summary>
		/// Keeps, in all four tables, only keys that contain "atlases/character/". It clears the
		/// tables, forces an unload and a GC, then puts the kept entries back.
		/// </summary>
		public void ResetWithoutMMAtlas()
		{
			// 备份一下需要备份的数据
			Dictionary<string, AssetCacheData> usedassetsCache = new Dictionary<string, AssetCacheData>();
			Dictionary<string, GetObjectOrGetFileCbsAndArgs> getObjOrGetFile2Cbs = new Dictionary<string, GetObjectOrGetFileCbsAndArgs>();
			Dictionary<string, int> assetRefCount = new Dictionary<string, int>();
			Dictionary<string, UnusedAsset> unusedAssetsCache = new Dictionary<string, UnusedAsset>();

			{
				List<string> keys = new List<string>(_usedassetsCache.Keys);
				for (int i = 0; i < keys.Count; ++i)
				{
					string key = keys[i];
					AssetCacheData val = _usedassetsCache[key];

					if (key.Contains("atlases/character/"))
					{
						usedassetsCache.Add(key, val);
					}
				}

				keys = new List<string>(_getObjOrGetFile2Cbs.Keys);
				for (int i = 0; i < keys.Count; ++i)
				{
					string key = keys[i];
					GetObjectOrGetFileCbsAndArgs val = _getObjOrGetFile2Cbs[key];
					
					if (key.Contains("atlases/character/"))
					{
						getObjOrGetFile2Cbs.Add(key, val);
					}
				}

				keys = new List<string>(_assetRefCount.Keys);
				for (int i = 0; i < keys.Count; ++i)
				{
					string key = keys[i];
					int val = _assetRefCount[key];
					
					if (key.Contains("atlases/character/"))
					{
						assetRefCount.Add(key, val);
					}
				}

				keys = new List<string>(_unusedAssetsCache.Keys);
				for (int i = 0; i < keys.Count; ++i)
				{
					string key = keys[i];
					UnusedAsset val = _unusedAssetsCache[key];
					
					if (key.Contains("atlases/character/"))
					{
						unusedAssetsCache.Add(key, val);
					}
				}
			}

			_usedassetsCache.Clear();
			_getObjOrGetFile2Cbs.Clear();
			_assetRefCount.Clear();
			_unusedAssetsCache.Clear();
			
			// The tables are empty here, so nothing is found to expire; only the forced
			// Resources.UnloadUnusedAssets and GC take effect.
			UnloadUnusedAssets(true);

			// 还原资源
			{
				_usedassetsCache = usedassetsCache;
				_getObjOrGetFile2Cbs = getObjOrGetFile2Cbs;
				_assetRefCount = assetRefCount;
				_unusedAssetsCache = unusedAssetsCache;
			}
		}

		/// <summary>
		/// A key is dropped when it contains containKey and either excludeKey is null or the key
		/// lacks excludeKey; all other keys are kept. With containKey "atlases/character/half" and
		/// excludeKey "hero01", "atlases/character/half/hero01_3" stays and
		/// "atlases/character/half/b_3" goes.
		/// </summary>
		public void ReleaseMMAtlas(string containKey, string excludeKey, bool enforeUnload)
		{
			// 备份一下需要备份的数据
			Dictionary<string, AssetCacheData> usedassetsCache = new Dictionary<string, AssetCacheData>();
			Dictionary<string, GetObjectOrGetFileCbsAndArgs> getObjOrGetFile2Cbs = new Dictionary<string, GetObjectOrGetFileCbsAndArgs>();
			Dictionary<string, int> assetRefCount = new Dictionary<string, int>();
			Dictionary<string, UnusedAsset> unusedAssetsCache = new Dictionary<string, UnusedAsset>();
			
			{
				List<string> keys = new List<string>(_usedassetsCache.Keys);
				for (int i = 0; i < keys.Count; ++i)
				{
					if (keys[i].Contains(containKey))
					{
						// && binds tighter than ||, so this reads: excludeKey == null ||
						// (excludeKey != null && !contains).
						if(excludeKey == null || excludeKey != null && !keys[i].Contains(excludeKey))
						{
							_usedassetsCache[keys[i]] = null;
							_usedassetsCache.Remove(keys[i]);
							continue;
						}
					}

					usedassetsCache.Add(keys[i], _usedassetsCache[keys[i]]);
				}
				
				keys = new List<string>(_getObjOrGetFile2Cbs.Keys);
				for (int i = 0; i < keys.Count; ++i)
				{
					if (keys[i].Contains(containKey))
					{
						if(excludeKey == null || excludeKey != null && !keys[i].Contains(excludeKey))
						{
							_getObjOrGetFile2Cbs[keys[i]] = null;
							_getObjOrGetFile2Cbs.Remove(keys[i]);
							continue;
						}
					}
					
					getObjOrGetFile2Cbs.Add(keys[i], _getObjOrGetFile2Cbs[keys[i]]);
				}

				keys = new List<string>(_assetRefCount.Keys);
				for (int i = 0; i < keys.Count; ++i)
				{
					if (keys[i].Contains(containKey))
					{
						if(excludeKey == null || excludeKey != null && !keys[i].Contains(excludeKey))
						{
							_assetRefCount[keys[i]] = 0;
							_assetRefCount.Remove(keys[i]);
							continue;
						}
					}
					
					assetRefCount.Add(keys[i], _assetRefCount[keys[i]]);
				}

				keys = new List<string>(_unusedAssetsCache.Keys);
				for (int i = 0; i < keys.Count; ++i)
				{
					if (keys[i].Contains(containKey))
					{
						if(excludeKey == null || excludeKey != null && !keys[i].Contains(excludeKey))
						{
							_unusedAssetsCache[keys[i]] = new UnusedAsset(null);
							_unusedAssetsCache.Remove(keys[i]);
							continue;
						}
					}
					
					unusedAssetsCache.Add(keys[i], _unusedAssetsCache[keys[i]]);
				}
			}

			_usedassetsCache.Clear();
			_getObjOrGetFile2Cbs.Clear();
			_assetRefCount.Clear();
			_unusedAssetsCache.Clear();
			
			// The tables are empty at this point, so no entry expires. With enforeUnload false,
			// which all three wrappers pass, neither Resources.UnloadUnusedAssets nor GC runs.
			UnloadUnusedAssets(enforeUnload);

			// 还原资源
			{
				_usedassetsCache = usedassetsCache;
				_getObjOrGetFile2Cbs = getObjOrGetFile2Cbs;
				_assetRefCount = assetRefCount;
				_unusedAssetsCache = unusedAssetsCache;
			}
		}
		public void ReleaseInGameMMAtlas()
		{
			ReleaseMMAtlas("atlases/character/half_ingame", null, false);
		}
		public void ReleaseFullMMAtlas()
		{
			ReleaseMMAtlas("atlases/character/full", null, false);
		}
		/// <summary>
		/// "atlases/character/half" is also a substring of "atlases/character/half_ingame" keys, so
		/// those entries are dropped too unless they contain excludeKey.
		/// </summary>
		public void ReleaseHalfMMAtlas(string excludeKey)
		{
			ReleaseMMAtlas("atlases/character/half", excludeKey, false);
		}

		/// <summary>
		/// Logs each table's count and keys as a single warning.
		/// </summary>
		public void DumpAllInfo()
		{
			string info = string.Empty;
			{
				info += "[_usedassetsCache]\t(" + _usedassetsCache.Count + "):\n";
				List<string> keys = new List<string>(_usedassetsCache.Keys);
				for (int i = 0; i < keys.Count; ++i)
				{
					info += keys[i] + "\n";
				}

				info += "[_getObjOrGetFile2Cbs]\t(" + _getObjOrGetFile2Cbs.Count + "):\n";
				keys = new List<string>(_getObjOrGetFile2Cbs.Keys);
				for (int i = 0; i < keys.Count; ++i)
				{
					info += keys[i] + "\n";
				}

				info += "[_assetRefCount]\t(" + _assetRefCount.Count + "):\n";
				keys = new List<string>(_assetRefCount.Keys);
				for (int i = 0; i < keys.Count; ++i)
				{
					info += keys[i] + "\n";
				}
				
				info += "[_unusedAssetsCache]\t(" + _unusedAssetsCache.Count + "):\n";
				keys = new List<string>(_unusedAssetsCache.Keys);
				for (int i = 0; i < keys.Count; ++i)
				{
					info += keys[i] + "\n";
				}
			}
			TitanUtil.Log.Warn("!!!!!!!!!!!!!!!!!!!\n" + info);
		}

		/// <summary>
		/// The tables are created here and not where they are declared, so every other method needs
		/// Awake to have run first.
		/// </summary>
		void Awake()
		{
			_usedassetsCache = new Dictionary<string, AssetCacheData>();
			_getObjOrGetFile2Cbs = new Dictionary<string, GetObjectOrGetFileCbsAndArgs>();
			_assetRefCount = new Dictionary<string, int>();
			_unusedAssetsCache = new Dictionary<string, UnusedAsset>();
		}

		void Start()
		{
		}
		
		void Update()
		{
		}

		/// <summary>
		/// On destroy, everything is cleared and unloaded by force.
		/// </summary>
		void OnDestroy()
		{
			ClearAllAsset();
		}
		
		/// <summary>
		/// Returns true when cb has already been answered, either with an error or with a cached
		/// asset. Empty FileName or Address reports kInvalidAssetPath with null data, because key
		/// stays empty. Objects use "uri_version", so uri "u" with version 5 gives "u_5"; downloads
		/// use the uri alone.
		/// </summary>
		bool GetObjectFromCache(bool isDownloadFile, AssetUri assetUri, CbGetObjectOrGetFile cb, object[] args)
		{
			// 参数错误
			string key = string.Empty;
			if (string.IsNullOrEmpty(assetUri.FileName) || string.IsNullOrEmpty(assetUri.Address))
			{
				AssetException assetException = new AssetException(EAssetErrorCode.kInvalidAssetPath, assetUri.FileName, assetUri.Address);
				ReturnObject(key, cb, assetException, args);
				return true;
			}
			
			if (!isDownloadFile)
			{
				AssetBundleInfo assetbundleInfo = AssetsAgent.Instance.GetAssetBundleInfo(assetUri.Address, assetUri.FileName, assetUri.FileType, assetUri.FileExt);
				if (assetbundleInfo == null) { return false; }
				
				key = string.Format("{0}_{1}", assetUri.ToString(), assetbundleInfo.Version);
			}
			else
			{
				key = assetUri.ToString();
			}
			
			
			// 查询缓存 是否在缓存里
			if (_unusedAssetsCache.ContainsKey(key))
			{
				// A hit in the unused table moves back to the used table without a count; the
				// caller must call IncreaseAssetRefCount to keep it past the next
				// UnloadUnusedAssets.
				UnusedAsset unusedAsset = _unusedAssetsCache[key];
				_usedassetsCache[key] = unusedAsset.AssetCacheData;
				
				_unusedAssetsCache[key] = null;
				_unusedAssetsCache.Remove(key);
			}
			
			
			if (_usedassetsCache.ContainsKey(key))
			{
				// download file handle
				if (isDownloadFile && Time.realtimeSinceStartup - _usedassetsCache[key].UseTime > AssetDefine.assetbundleHolderUpdateTime)
				{
					return false;
				}
				
				ReturnObject(key, cb, null, args);
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Data is built from the used table under key and is null when the key is missing.
		/// Exceptions thrown by cb are caught and logged so they do not reach the caller.
		/// </summary>
		void ReturnObject(string key, CbGetObjectOrGetFile cb, AssetException assetException, object[] args)
		{
			try
			{
				// asset data里面的key未必和外部参数里的uri一致 外部参数里的uri是push里面的参数  key是pop出来之前计算的key
				AssetData data = null;
				if (_usedassetsCache.ContainsKey(key))
				{
					data = new AssetData(_usedassetsCache[key].Asset, key);
					if (data == null)
					{
						Log.Warn("assetData is null!![key:{0}]", key);
					}
				}
				
				cb(data, assetException, args);
			}
			catch (Exception error)
			{
				DebugTracer.Error(DebugTracer.KEY_ERROR, "{0} : {1}", error.ToString(), key);
			}
		}

		
		/// <summary>
		/// Callbacks queue under the plain uri, while the cache entry gets the uri plus version.
		/// </summary>
		void LoadObject(AssetUri assetUri, CbGetObjectOrGetFile cb, object[] args)
		{
			string uri = assetUri.ToString();
			if (!_getObjOrGetFile2Cbs.ContainsKey(uri))
			{
				_getObjOrGetFile2Cbs[uri] = new GetObjectOrGetFileCbsAndArgs();
			}
			
			_getObjOrGetFile2Cbs[uri].Add(cb, args);
			
			AssetsAgent.Instance.LoadObjectRequst(assetUri.Address, 
			                                      assetUri.FileName,
			                                      assetUri.FileType,
			                                      assetUri.FileExt,
			                                      CbDoLoadObjFinish, 
			                                      new object[]{ assetUri });
		}

		/// <summary>
		/// On success it looks up the bundle version again to build the same key as
		/// GetObjectFromCache, and stores the asset with UseTime 0 and no count. The next
		/// UnloadUnusedAssets therefore moves it to the unused table unless IncreaseAssetRefCount
		/// is called. On failure key stays empty, and queued callbacks get null data with the
		/// exception.
		/// </summary>
		void CbDoLoadObjFinish(object obj, AssetException assetException, object[] args)
		{
			AssetUri assetUri = args[0] as AssetUri;
			string uri = assetUri.ToString();
			string key = string.Empty;
			if (obj != null)
			{
				AssetBundleInfo assetbundleInfo = AssetsAgent.Instance.GetAssetBundleInfo(assetUri.Address, assetUri.FileName, assetUri.FileType, assetUri.FileExt);
				key = string.Format("{0}_{1}", assetUri.ToString(), assetbundleInfo.Version);
				
				AssetCacheData assetCacheData = new AssetCacheData(obj, false);
				_usedassetsCache[key] = assetCacheData;
			}
			
			if (_getObjOrGetFile2Cbs.ContainsKey(uri))
			{
				AssetData ad = (!key.Equals(string.Empty) && _usedassetsCache.ContainsKey(key)) == true? new AssetData( _usedassetsCache[key].Asset, key ): null;
				_getObjOrGetFile2Cbs[uri].Invoke(ad, assetException);
				
				_getObjOrGetFile2Cbs[uri] = null;
				_getObjOrGetFile2Cbs.Remove(uri);
			}
		}
		
		/// <summary>
		/// Stores the file with UseTime set to now, which starts the assetbundleHolderUpdateTime
		/// freshness window. Callbacks always get an AssetData; its asset is null on failure unless
		/// an older entry is still cached under the key.
		/// </summary>
		void CbDoDownloadFileFinish(object asset, AssetException assetException, object[] args)
		{
			AssetUri assetUri = args[0] as AssetUri;
			
			string key = assetUri.ToString();
			
			if (asset != null)
			{
				AssetCacheData assetCacheData = new AssetCacheData(asset, true);
				_usedassetsCache[key] = assetCacheData;
			}
			
			if (_getObjOrGetFile2Cbs.ContainsKey(key))
			{
				AssetData ad = new AssetData( _usedassetsCache.ContainsKey(key)? _usedassetsCache[key].Asset: null, key );
				_getObjOrGetFile2Cbs[key].Invoke(ad, assetException);
				
				_getObjOrGetFile2Cbs.Remove(key);
			}
		}
	}

	/// <summary>
	/// 回调 + 参数 集合
	/// </summary>
	sealed class GetObjectOrGetFileCbsAndArgs
	{
		public GetObjectOrGetFileCbsAndArgs()
		{
			
		}
		
		/// <summary>
		/// _cbs and _args are parallel lists, so _args[i] belongs to _cbs[i].
		/// </summary>
		public void Add(AssetsManager.CbGetObjectOrGetFile cb, object[] arg)
		{
			_cbs.Add(cb);
			_args.Add(arg);
		}
		
		/// <summary>
		/// Callbacks run in the order they were added, and each exception is caught so the later
		/// ones still run. The lists are not cleared; the owner removes the whole queue instead.
		/// </summary>
		public void Invoke(AssetData assetData, AssetException assetException)
		{
			for (int i = 0; i < _cbs.Count; ++i)
			{
				try
				{
					_cbs[i](assetData, assetException, _args[i]);
				}
				catch (Exception error)
				{
					DebugTracer.Error(DebugTracer.KEY_ERROR, "{0}", error.ToString());
				}
			}
		}
		
		List<AssetsManager.CbGetObjectOrGetFile> _cbs = new List<AssetsManager.CbGetObjectOrGetFile>();
		List<object[]> _args = new List<object[]>();
	}

	sealed class AssetCacheData
	{
		/// <summary>
		/// Only downloads get a timestamp; objects get 0, which GetObjectFromCache never checks for
		/// them.
		/// </summary>
		public AssetCacheData(object obj, bool isDownloadFile)
		{
			Asset = obj;
			
			if (isDownloadFile)
			{
				UseTime = UnityEngine.Time.realtimeSinceStartup;
			}
			else
			{
				UseTime = 0;
			}
		}
		
		public object Asset
		{
			get;
			private set;
		}
		public float UseTime
		{
			get;
			private set;
		}
	}

	sealed class UnusedAsset
	{
		/// <summary>
		/// The time is taken at construction, and each move to the unused table makes a new
		/// instance, so the lifetime restarts each time.
		/// </summary>
		public UnusedAsset(AssetCacheData cacheData)
		{
			AssetCacheData = cacheData;
			UnusedTime = UnityEngine.Time.realtimeSinceStartup;
		}
		
		public AssetCacheData AssetCacheData
		{
			get;
			private set;
		}
		public float UnusedTime
		{
			get;
			private set;
		}
	}

	/// <summary>
	/// Static mutable values read at each use, so changes apply at the next check; times are
	/// seconds compared against Time.realtimeSinceStartup.
	/// </summary>
	public struct AssetDefine
	{
		/// <summary>
		/// loading file的loaders的最大数量
		/// </summary>
		public static int loadingFileLoadersMaxNum = 3;
		/// <summary>
		/// loading file的超时时间
		/// </summary>
		public static float loadingFileMaxTime = 30;
		/// <summary>
		/// assetbundles holder abh文件更新时间
		/// </summary>
		public static float assetbundleHolderUpdateTime = 300;
		/// <summary>
		/// download file的超时时间
		/// </summary>
		public static float downloadFileMaxTime = 30;
		/// <summary>
		/// 释放一次资源时间
		/// </summary>
		public static float unusedAssetLifeTime = 7;
	}
	
	public struct AssetBundlePath
	{
		static string _host = string.Empty;

		public static string Host
		{
			get
			{
				// When not loading from asset bundles, the local prefix is returned and _host is
				// ignored.
				if (!GameRuntime.LoadFromAbd) { return "Assets/Game/"; }
				
				if (GameRuntime.LoadAssetBundleFromPatchServer)
				{
					if(!_host.EndsWith("/"))
					{
						_host += "/";
					}

					if(_host.IndexOf("https://") < 0 && _host.IndexOf("http://") < 0)
						return string.Format("http://{0}", _host);
					else
						return _host;
				}
				
				// In this branch _host comes back as set, with no trailing slash added.
				return _host;
			}
			set
			{
				_host = value;
			}
		}
		
		public static string LocalHost  { get { return "Assets/Game/"; } }
		
		public static string AssetBundleHolderPath
		{
			get
			{
				// Concatenates directly onto Host, so the result has a "/" before "holder" only
				// when Host ends in one.
				return string.Format("{0}holder/assetbundleholder{1}", Host, ".unity3d");
			}
		}
	}
}
