/*
 * Wraps a List<T> so views can react to it. Assigning Value hands both the previous list and the
 * new list to OnValueChanged, and Update(item) passes a single item on to OnUpdate. Enumeration
 * walks the current list, or an empty list while nothing has been assigned.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Assets.Sources.Core.DataBinding
{
    /// <summary>
    /// 可绑定的列表: 整表替换触发 OnValueChanged(旧表, 新表), 改过某一项后 Update 触发 OnUpdate.
    /// OnAdd / OnRemove 留给单项增删 (现在的界面只整表替换). 没有赋值前枚举为空.
    /// </summary>
    public class ObservableList<T> : IEnumerable<T>
    {
        #region 回调
        /// <summary>
        /// The first argument is null on the first assignment.
        /// </summary>
        public Action<List<T>, List<T>> OnValueChanged;
        public Action<T> OnAdd;
        public Action<T> OnRemove;
        public Action<T> OnUpdate;
        #endregion

        private List<T> _value;

        public List<T> Value
        {
            get { return _value; }
            set
            {
                var oldValue = _value;
                _value = value;
                if (OnValueChanged != null)
                {
                    // There is no equality check, so assigning the same list instance again still
                    // notifies.
                    OnValueChanged(oldValue, value);
                }
            }
        }

        #region 单项通知
        /// <summary>
        /// 列表里的某一项被改过之后调用, 通知界面刷新这一项
        /// </summary>
        public void Update(T item)
        {
            if (OnUpdate != null) OnUpdate(item);
        }
        #endregion

        public IEnumerator<T> GetEnumerator()
        {
            return (_value ?? new List<T>()).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
