/*
 * Indexes every object in this GameObject's hierarchy whose name starts with "obj_", including the
 * root and inactive objects, because every GameObject has a Transform. Callers show, hide or fetch
 * each object by name. Before Init, or when nothing matches, lookups give null and SetObjState
 * does nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Project.Script.MonoEvent
{

    public class MonoObjEventComponent : MonoBehaviour
    {

        private readonly string QianZhui = "obj_";
        //需要解析的Obj
        private Dictionary<string, Transform> dic_Obj;
        //身上所有的Obj
        private Transform[] TotalObj;

        public void Awake()
        {


        }

        // Use this for initialization
        public void Start()
        {

        }





        public void SetObjState(string objName, bool flag)
        {
            if (dic_Obj != null && dic_Obj.ContainsKey(objName))
            {
                dic_Obj[objName].gameObject.SetActive(flag);
            }
            else
            {
            }
        }
        /// <summary>
        /// Returns the stored Transform, or null for an unknown name or before Init.
        /// </summary>
        public Transform GetObjString(string objName)
        {
            if (dic_Obj != null && dic_Obj.ContainsKey(objName))
            {
                return dic_Obj[objName];
            }
            return null;
        }
        //初始化
        public void Init()
        {
            //第一步：获取身上所有组件Transform，并且存到字典里面
            TotalObj = this.gameObject.GetComponentsInChildren<Transform>(true);
            for (var i = 0; i < TotalObj.Length; i++)
            {

                if (TotalObj[i].gameObject.name.StartsWith(QianZhui, StringComparison.Ordinal) == false)
                {
                    continue;
                }
                if (dic_Obj == null)
                {
                    dic_Obj = new Dictionary<string, Transform>();
                }
                // Duplicate names keep only the first Transform found.
                if (dic_Obj.ContainsKey(TotalObj[i].gameObject.name))
                {
                    continue;
                }

                dic_Obj.Add(TotalObj[i].gameObject.name, TotalObj[i]);
            }





        }
    }
}
