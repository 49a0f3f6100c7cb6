/*
 * Value holder that reports changes. Setting Value calls OnValueChanged with the old and new
 * value, and skips equal values unless the instance was built with notifyEveryAssignment.
 */
using System;
using System.Collections.Generic;

namespace uMVVM.Sources.Infrastructure
{
    /// <summary>
    /// 可绑定属性: Value 改变时以 (旧值, 新值) 通知 OnValueChanged.
    /// </summary>
    public class BindableProperty<T>
    {
        public Action<T, T> OnValueChanged;

        /// <summary>
        /// 为 true 时赋相同的值也通知 (例如转盘每次都要转, 哪怕角度和上次一样)
        /// </summary>
        private readonly bool _notifyEveryAssignment;

        private T _value;

        public BindableProperty()
        {
        }

        public BindableProperty(bool notifyEveryAssignment)
        {
            _notifyEveryAssignment = notifyEveryAssignment;
        }

        public T Value
        {
            get { return _value; }
            set
            {
                // Uses EqualityComparer<T>.Default. For an int holding 5, assigning 5 returns
                // here, while assigning 6 notifies with (5, 6).
                if (!_notifyEveryAssignment && EqualityComparer<T>.Default.Equals(_value, value))
                {
                    return;
                }
                var oldValue = _value;
                _value = value;
                if (OnValueChanged != null)
                {
                    OnValueChanged(oldValue, value);
                }
            }
        }
    }
}
