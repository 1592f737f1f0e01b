/*
 * Holds a designer table as a Unity asset. PackDesignData turns parsed rows, one column-to-value
 * dictionary per key, into typed rows in _designList, which Unity serializes. At play time Awake
 * copies the rows into designMap, keyed by id, and empties the list. After that the runtime
 * lookups read only the map, while the editor-only helpers read only the list. SetGenerateTime and
 * GetDesignDataInEditor do nothing in play mode.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.Core.Form.Row;

namespace Game.Core.Form.Table {
public abstract class DesignTable<TDesignData> : ScriptableObject, IPackDesignTable, IDesignTableBase
    where TDesignData : DesignData, new() {

    // 編輯器中序列化保存的資料列。
    [SerializeField]
    protected List<TDesignData> _designList;
    // 表格產生的時間。
    [SerializeField]
    private int _gTime;
    // 執行時以 id 查找的資料列。
    protected Dictionary<int, DesignData> designMap = new Dictionary<int, DesignData>();
    /// <summary>
    /// Passed to each row's ParseDesignData and shown in the missing-data warning; nothing in this
    /// class assigns it.
    /// </summary>
    protected string fileName = string.Empty;

    protected DesignTable() {
    }

    public TDesignData GetDesignData(int id) {
        if (!designMap.ContainsKey(id)) {
            TitanUtil.Log.Warn("table '{0}' id {1} is missing", this.name, id);
            return null;
        }
        // The as-cast yields null, with no warning, when the stored row is not a TDesignData.
        return designMap[id] as TDesignData;
    }

    public DesignData GetBaseDesignData(int id) {
        if (!designMap.ContainsKey(id)) {
            TitanUtil.Log.Warn("table '{0}' id {1} is missing", this.name, id);
            return null;
        }
        return designMap[id];
    }

    public int[] GetAllID() {
        int[] ids = new int[designMap.Keys.Count];
        // Order follows the dictionary's enumeration, not the row order of the source table.
        designMap.Keys.CopyTo(ids, 0);
        return ids;
    }

    /// <summary>
    /// Reads the serialized list, so in play mode, after Awake has cleared it, this returns an
    /// empty array.
    /// </summary>
    public int[] GetAllIDinEditor() {
        int[] ids = new int[_designList.Count];
        int index = 0;
        for (int i = 0; i < _designList.Count; i++) {
            TDesignData data = _designList[i];
            ids[index] = data.id;
            index++;
        }
        return ids;
    }

    public bool IsIDExist(int id) {
        return designMap.ContainsKey(id);
    }

    protected virtual void ConvertDesign() {
        if (_designList == null) {
            TitanUtil.Log.Warn("table '{0}' data missing.", fileName);
            return;
        }
        for (int i = 0; i < _designList.Count; i++) {
            DesignData data = _designList[i];
            // Dictionary.Add throws on a repeated id, so ids within one table must be unique.
            designMap.Add(data.id, data);
        }
        // Once copied into the map the list is emptied, and the rows live on only through
        // designMap.
        _designList.Clear();
    }

    public int GetGenerateTime() {
        return _gTime;
    }

    public string GetFileName() {
        return fileName;
    }

    public void SetGenerateTime(int time) {
        if (Application.isPlaying) {
            return;
        }
        if (_gTime == time) {
            return;
        }
        _gTime = time;
    }

    public void PackDesignData(Dictionary<string, Dictionary<string, string>> jsonData) {
        _designList = new List<TDesignData>();
        foreach (string key in jsonData.Keys) {
            Dictionary<string, string> row = jsonData[key];
            TDesignData data = new TDesignData();
            data.ParseDesignData(row, fileName);
            _designList.Add(data);
        }
    }

    public TDesignData GetDesignDataInEditor(int id) {
        if (Application.isPlaying) {
            return null;
        }
        for (int i = 0; i < _designList.Count; i++) {
            TDesignData data = _designList[i];
            if (data.id == id) {
                return data;
            }
        }
        return null;
    }

    private void Awake() {
        if (Application.isPlaying) {
            // Starts from an empty map so the conversion fills it only with this asset's rows.
            designMap = new Dictionary<int, DesignData>();
            ConvertDesign();
        }
    }
}
}
