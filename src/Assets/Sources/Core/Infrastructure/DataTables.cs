/*
 * Loads and saves table data as JSON with the shared SerializerJson settings, using the record
 * type name as the file name. ConstModelTable reads a list from Resources/Data once, when it is
 * constructed. HaveModelTable and ModelRecord read from persistentDataPath through DataFile when
 * constructed, and they write the whole list or record back only when SaveData is called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Sources.Core.Infrastructure
{
    #region 配置表
    /// <summary>
    /// 只读配置表, 从 Resources/Data/类型名.json 读取
    /// </summary>
    public class ConstModelTable<T> where T : BaseModel
    {
        public List<T> DataList { get; private set; }

        public ConstModelTable()
        {
            TextAsset textAsset = Resources.Load<TextAsset>("Data/" + typeof(T).Name);
            if (textAsset == null)
            {
                Debug.LogError("配置表不存在:" + typeof(T).Name);
                DataList = new List<T>();
                return;
            }
            // A file holding JSON null yields null, which falls back to an empty list.
            DataList = JsonConvert.DeserializeObject<List<T>>(textAsset.text, SerializerJson.Settings) ?? new List<T>();
        }
    }
    #endregion

    #region 存档
    /// <summary>
    /// 存档文件的读写, 文件放在 Application.persistentDataPath 下, 每次读写都取当前路径
    /// </summary>
    internal static class DataFile
    {
        private static string GetPath(string name)
        {
            return Path.Combine(Application.persistentDataPath, name + ".json");
        }

        public static T Read<T>(string name) where T : class
        {
            string path = GetPath(name);
            // A missing file returns null, so callers fall back to a fresh empty list or a new
            // record.
            if (!File.Exists(path))
                return null;
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(path), SerializerJson.Settings);
        }

        public static void Write(string name, object data)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            // Overwrites the whole file with indented JSON each time it is called.
            File.WriteAllText(GetPath(name), JsonConvert.SerializeObject(data, Formatting.Indented, SerializerJson.Settings));
        }
    }

    /// <summary>
    /// 玩家拥有的记录表, 插入时立即分配下一个 Id
    /// </summary>
    public class HaveModelTable<T> where T : BaseModel
    {
        public List<T> DataList { get; private set; }

        public HaveModelTable()
        {
            DataList = DataFile.Read<List<T>>(typeof(T).Name) ?? new List<T>();
        }

        /// <summary>
        /// Id 从 1 开始, 0 表示没有选择
        /// </summary>
        public void Insert(T item)
        {
            // The next Id is one above the largest Id, not the count. For example, Ids 1 and 3
            // give 4, so gaps are never refilled; an empty table starts at 1.
            item.Id = DataList.Count == 0 ? 1 : DataList.Max(m => m.Id) + 1;
            // The new item exists only in memory until SaveData writes the list.
            DataList.Add(item);
        }

        public void SaveData()
        {
            DataFile.Write(typeof(T).Name, DataList);
        }
    }

    /// <summary>
    /// 单条记录(玩家状态、设置等), 保存时通知订阅者
    /// </summary>
    public class ModelRecord<T> where T : class, new()
    {
        public T Data { get; private set; }

        public event Action<T> OnDataChangeEvent;

        public ModelRecord()
        {
            Data = DataFile.Read<T>(typeof(T).Name) ?? new T();
        }

        public void SaveData()
        {
            DataFile.Write(typeof(T).Name, Data);
            // Subscribers are told after the file write, and they receive the same Data instance.
            if (OnDataChangeEvent != null)
                OnDataChangeEvent(Data);
        }
    }
    #endregion
}
