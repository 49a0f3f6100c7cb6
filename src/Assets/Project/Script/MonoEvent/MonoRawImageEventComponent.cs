/*
 * Gathers every RawImage under this GameObject, inactive ones included, whose object name starts
 * with "rawImg_" into a dictionary keyed by that name, so callers can swap or read its texture by
 * name. Init must run first: until then, or when nothing matches, the setter does nothing and the
 * getter returns null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace Assets.Project.Script.MonoEvent
{

    public class MonoRawImageEventComponent : MonoBehaviour
    {
        //需要解析的RawImage
        private Dictionary<string, RawImage> dic_RawImage;
        private readonly string QianZhui = "rawImg_";
        //身上所有的RawImage
        private RawImage[] TotalRawImage;

        // Use this for initialization
        public void Awake()
        {


        }

        // Use this for initialization
        public void Start()
        {

        }







        public void SetRawImageTexture(string rawImgName, Texture texture)
        {
            if (dic_RawImage != null && dic_RawImage.ContainsKey(rawImgName))
            {
                dic_RawImage[rawImgName].texture = texture;
            }
            else
            {
            }
        }
        /// <summary>
        /// Null covers both an unknown name and a RawImage with no texture.
        /// </summary>
        public Texture GetRawImageTexture(string rawImgName)
        {
            if (dic_RawImage != null && dic_RawImage.ContainsKey(rawImgName))
            {


                return dic_RawImage[rawImgName].texture;
            }
            return null;

        }
        /// <summary>
        /// 初始化字典
        /// <para>
        /// **第一步**：获取身上所有组件RawImage，并且存到字典里面
        /// </para>
        /// </summary>
        public void Init()
        {
            //第一步：获取身上所有组件RawImage，并且存到字典里面
            TotalRawImage = this.gameObject.GetComponentsInChildren<RawImage>(true);
            for (var i = 0; i < TotalRawImage.Length; i++)
            {

                if (TotalRawImage[i].gameObject.name.StartsWith(QianZhui, StringComparison.Ordinal) == false)
                {
                    continue;
                }
                if (dic_RawImage == null)
                {
                    dic_RawImage = new Dictionary<string, RawImage>();
                }
                // A second object with the same name is skipped, so the first one found stays
                // bound.
                if (dic_RawImage.ContainsKey(TotalRawImage[i].gameObject.name))
                {
                    continue;
                }

                dic_RawImage.Add(TotalRawImage[i].gameObject.name, TotalRawImage[i]);
            }
        }



    }
}
