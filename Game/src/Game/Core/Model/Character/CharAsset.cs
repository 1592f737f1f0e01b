/*
 * Tracks a character's assets in two stages: what to load, held as URIs, and what has loaded, held
 * as AssetData. Both stages cover body parts keyed by CharPartType, animation clips keyed by name,
 * and one animation controller. Storing loaded data raises its reference count in the
 * AssetsManager singleton, and every removal lowers it again. Replacing an entry, Unload and Clone
 * therefore keep each holder's counts balanced. IsLoaded compares the two stages. The part and
 * clip getters throw CharException when the entry is absent, while the controller getters return
 * null.
 */
using System.Collections.Generic;
using Game.Core.Common;
using Game.Core.Asset;

namespace Game.Core.Model.Character
{
	public sealed class CharAsset
	{
		Dictionary<CharPartType, AssetUri> _partsToLoad;
		Dictionary<CharPartType, AssetData> _partsLoaded;
		Dictionary<string, AssetUri> _animClipsToLoad;
		Dictionary<string, AssetData> _animClipsLoaded;
		AssetUri _animCtrllerToLoad;
		AssetData _animCtrllerLoaded;

		public CharAsset(CharType charType, string charName)
		{
			CharType = charType;
			CharName = charName;
			_partsToLoad = new Dictionary<CharPartType, AssetUri>();
			_partsLoaded = new Dictionary<CharPartType, AssetData>();
			_animClipsToLoad = new Dictionary<string, AssetUri>();
			_animClipsLoaded = new Dictionary<string, AssetData>();
			_animCtrllerToLoad = null;
			_animCtrllerLoaded = null;
		}

		public CharType CharType { get; private set; }

		public string CharName { get; private set; }

		/// <summary>
		/// The same constant for every instance.
		/// </summary>
		public int ResType {
			get {
				return 2;
			}
		}

		/// <summary>
		/// Not set by the constructor and not copied by Clone.
		/// </summary>
		public string ResUid { get; set; }

		public bool HasPartToLoad(CharPartType partType)
		{
			return _partsToLoad.ContainsKey(partType);
		}

		public bool HasPartLoaded(CharPartType partType)
		{
			return _partsLoaded.ContainsKey(partType);
		}

		public void AddPartToLoad(CharPartType partType, AssetUri partUri)
		{
			// Overwrites any URI already stored for the part, and URIs are not reference-counted.
			_partsToLoad[partType] = partUri;
		}

		public void AddPartLoaded(CharPartType partType, AssetData partData)
		{
			// If the part is already loaded, the old data is released before the new data is
			// counted. Adding the same data twice lowers then raises its count, so one reference
			// is held.
			if (IsPartLoaded(partType)) {
				UnloadPart(partType);
			}
			SingletonBase<AssetsManager>.Instance.IncreaseAssetRefCount(partData);					
			_partsLoaded[partType] = partData;
		}

		public AssetUri GetPartToLoad(CharPartType partType)
		{
			AssetUri result;
			// TryGetValue leaves result null for a missing key, so a missing key and a stored null
			// URI both throw.
			_partsToLoad.TryGetValue(partType, out result);
			if (result == null) {
				throw new CharException(16, partType);
			}
			return result;
		}

		public AssetData GetPartLoaded(CharPartType partType)
		{
			AssetData result;
			_partsLoaded.TryGetValue(partType, out result);
			if (result == null) {
				throw new CharException(17, partType);
			}
			return result;
		}

		public IEnumerable<KeyValuePair<CharPartType, AssetUri>> IteratePartsToLoad()
		{
			// Enumerates the live dictionary lazily, so adding or removing parts while iterating
			// makes MoveNext throw.
			var iter = _partsToLoad.GetEnumerator();
			while (iter.MoveNext()) {
				KeyValuePair<CharPartType, AssetUri> pair = iter.Current;
				yield return pair;
			}
		}

		public IEnumerable<KeyValuePair<CharPartType, AssetData>> IteratePartsLoaded()
		{
			var iter = _partsLoaded.GetEnumerator();
			while (iter.MoveNext()) {
				KeyValuePair<CharPartType, AssetData> pair = iter.Current;
				yield return pair;
			}
		}
		
		public bool HasAnimClipToLoad(string animClipName)
		{
			return _animClipsToLoad.ContainsKey(animClipName);
		}

		public bool HasAnimClipLoaded(string animClipName)
		{
			return _animClipsLoaded.ContainsKey(animClipName);
		}

		public void AddAnimClipToLoad(string animClipName, AssetUri animClipUri)
		{
			_animClipsToLoad[animClipName] = animClipUri;
		}

		public void AddAnimClipLoaded(string animClipName, AssetData animClipData)
		{
			// Same replace rule as parts: the old clip's reference is released before the new one
			// is counted.
			if (IsAnimClipLoaded(animClipName)) {
				UnloadAnimClip(animClipName);
			}
			SingletonBase<AssetsManager>.Instance.IncreaseAssetRefCount(animClipData);					
			_animClipsLoaded[animClipName] = animClipData;
		}

		public AssetUri GetAnimClipToLoad(string animClipName)
		{
			AssetUri result;
			_animClipsToLoad.TryGetValue(animClipName, out result);
			if (result == null) {
				throw new CharException(18, animClipName);
			}
			return result;
		}

		public AssetData GetAnimClipLoaded(string animClipName)
		{
			AssetData result;
			_animClipsLoaded.TryGetValue(animClipName, out result);
			if (result == null) {
				throw new CharException(19, animClipName);
			}
			return result;
		}

		public IEnumerable<KeyValuePair<string, AssetUri>> IterateAnimClipsToLoad()
		{
			var iter = _animClipsToLoad.GetEnumerator();
			while (iter.MoveNext()) {
				KeyValuePair<string, AssetUri> pair = iter.Current;
				yield return pair;
			}
		}

		public IEnumerable<KeyValuePair<string, AssetData>> IterateAnimClipsLoaded()
		{
			var iter = _animClipsLoaded.GetEnumerator();
			while (iter.MoveNext()) {
				KeyValuePair<string, AssetData> pair = iter.Current;
				yield return pair;
			}
		}
		
		/// <summary>
		/// A null URI means no controller is expected, and IsLoaded then skips the controller
		/// check.
		/// </summary>
		public void SetAnimCtrllerToLoad(AssetUri animCtrllerUri)
		{
			_animCtrllerToLoad = animCtrllerUri;
		}
		
		public void SetAnimCtrllerLoaded(AssetData animCtrllerData)
		{
			// Any controller already held is released before the new one is counted.
			if (IsAnimCtrllerLoaded()) {
				UnloadAnimCtrller();
			}
			SingletonBase<AssetsManager>.Instance.IncreaseAssetRefCount(animCtrllerData);						
			_animCtrllerLoaded = animCtrllerData;
		}

		public AssetUri GetAnimCtrllerToLoad()
		{
			return _animCtrllerToLoad;
		}

		public AssetData GetAnimCtrllerLoaded()
		{
			// Returns null when nothing is loaded, unlike the part and clip getters.
			return _animCtrllerLoaded;
		}

		public bool IsLoaded()
		{
			// Checks counts only. For example, 3 parts to load and 3 parts loaded passes. The
			// controller matters only when one is expected.
			if (!IsAllPartsLoaded()) {
				return false;
			}
			if (!IsAllAnimClipsLoaded()) {
				return false;
			}
			if (_animCtrllerToLoad != null && !IsAnimCtrllerLoaded()) {
				return false;
			}
			return true;
		}

		public void Unload()
		{
			// Releases every held reference but keeps the to-load entries, so IsLoaded stays true
			// afterwards only when nothing was to be loaded.
			UnloadAllParts();
			UnloadAllAnimClips();
			UnloadAnimCtrller();
		}

		/// <summary>
		/// Each loaded asset gains another reference through the Add and Set methods, so the clone
		/// and the original must each be unloaded on their own.
		/// </summary>
		public CharAsset Clone()
		{
			CharAsset clone = new CharAsset(CharType, CharName);
			{
				var iter = _partsToLoad.GetEnumerator();
				while (iter.MoveNext()) {
					KeyValuePair<CharPartType, AssetUri> pair = iter.Current;
					clone.AddPartToLoad(pair.Key, pair.Value);
				}
			}
			{
				var iter = _partsLoaded.GetEnumerator();
				while (iter.MoveNext()) {
					KeyValuePair<CharPartType, AssetData> pair = iter.Current;
					clone.AddPartLoaded(pair.Key, pair.Value);
				}
			}
			{
				var iter = _animClipsToLoad.GetEnumerator();
				while (iter.MoveNext()) {
					KeyValuePair<string, AssetUri> pair = iter.Current;
					clone.AddAnimClipToLoad(pair.Key, pair.Value);
				}
			}
			{
				var iter = _animClipsLoaded.GetEnumerator();
				while (iter.MoveNext()) {
					KeyValuePair<string, AssetData> pair = iter.Current;
					clone.AddAnimClipLoaded(pair.Key, pair.Value);
				}
			}
			if (_animCtrllerToLoad != null) {
				clone.SetAnimCtrllerToLoad(_animCtrllerToLoad);
			}
			if (_animCtrllerLoaded != null) {
				clone.SetAnimCtrllerLoaded(_animCtrllerLoaded);
			}
			return clone;
		}

		bool IsPartLoaded(CharPartType partType)
		{
			return _partsLoaded.ContainsKey(partType);
		}

		bool IsAllPartsLoaded()
		{
			// Compares sizes only, not which keys are present.
			return _partsToLoad.Count == _partsLoaded.Count;
		}

		void UnloadPart(CharPartType partType)
		{
			if (!IsPartLoaded(partType)) {
				return;
			}
			// The count is lowered while the data is still in the map, then the key is removed.
			SingletonBase<AssetsManager>.Instance.DecreaseAssetRefCount(_partsLoaded[partType]);					
			_partsLoaded.Remove(partType);
		}
		
		void UnloadAllParts()
		{
			// The keys are copied first because UnloadPart removes entries, and removing them
			// during enumeration of Keys would throw.
			List<CharPartType> partTypes = new List<CharPartType>(_partsLoaded.Keys);
			for (int i = 0; i < partTypes.Count; ++i) {
				UnloadPart(partTypes[i]);
			}
		}
		
		bool IsAnimClipLoaded(string animClipName)
		{
			return _animClipsLoaded.ContainsKey(animClipName);
		}

		bool IsAllAnimClipsLoaded()
		{
			return _animClipsToLoad.Count == _animClipsLoaded.Count;
		}
		
		void UnloadAnimClip(string animClipName)
		{
			if (!IsAnimClipLoaded(animClipName)) {
				return;
			}
			SingletonBase<AssetsManager>.Instance.DecreaseAssetRefCount(_animClipsLoaded[animClipName]);					
			_animClipsLoaded.Remove(animClipName);
		}
		
		void UnloadAllAnimClips()
		{
			// The names are copied first for the same reason as in UnloadAllParts.
			List<string> animClipNames = new List<string>(_animClipsLoaded.Keys);
			for (int i = 0; i < animClipNames.Count; ++i) {
				UnloadAnimClip(animClipNames[i]);
			}
		}

		bool IsAnimCtrllerLoaded()
		{
			return _animCtrllerLoaded != null;
		}

		void UnloadAnimCtrller()
		{
			if (!IsAnimCtrllerLoaded()) {
				return;
			}
			SingletonBase<AssetsManager>.Instance.DecreaseAssetRefCount(_animCtrllerLoaded);					
			// Null marks the controller as not loaded, so a second call does nothing.
			_animCtrllerLoaded = null;
		}
	}
}
