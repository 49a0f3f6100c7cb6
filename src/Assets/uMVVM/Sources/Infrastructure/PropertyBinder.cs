/*
 * Collects named bindings from a view and applies them to whichever view model is current. Each
 * Add stores a bind closure and an unbind closure, and Bind or Unbind runs all of them in order
 * against one view model. The target is found by reflection on every run, so the same binder can
 * move between view models.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace uMVVM.Sources.Infrastructure
{
    /// <summary>
    /// 按名字把视图的回调绑到视图模型的 BindableProperty 字段或属性上.
    /// 名字或类型对不上的绑定被跳过 (不报错).
    /// </summary>
    public class PropertyBinder<T> where T : ViewModelBase
    {
        private readonly List<Action<T>> _binders = new List<Action<T>>();
        private readonly List<Action<T>> _unbinders = new List<Action<T>>();

        public void Add<TProperty>(string name, Action<TProperty, TProperty> valueChangedHandler)
        {
            _binders.Add(viewModel =>
            {
                var property = Find<TProperty>(viewModel, name);
                // Skipped when no public field or property with that name holds a
                // BindableProperty<TProperty>.
                if (property != null) property.OnValueChanged += valueChangedHandler;
            });
            _unbinders.Add(viewModel =>
            {
                var property = Find<TProperty>(viewModel, name);
                // Removes the same delegate instance that was added, so only this handler is
                // detached.
                if (property != null) property.OnValueChanged -= valueChangedHandler;
            });
        }

        public void Bind(T viewModel)
        {
            if (viewModel == null) return;
            foreach (var binder in _binders) binder(viewModel);
        }

        public void Unbind(T viewModel)
        {
            if (viewModel == null) return;
            foreach (var unbinder in _unbinders) unbinder(viewModel);
        }

        /// <summary>
        /// A public field wins over a property with the same name. The "as" cast gives null on a
        /// type mismatch, for example when asking for BindableProperty&lt;int&gt; on a
        /// BindableProperty&lt;string&gt;.
        /// </summary>
        private static BindableProperty<TProperty> Find<TProperty>(T viewModel, string name)
        {
            var type = viewModel.GetType();
            var field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public);
            if (field != null) return field.GetValue(viewModel) as BindableProperty<TProperty>;
            var property = type.GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
            return property != null ? property.GetValue(viewModel) as BindableProperty<TProperty> : null;
        }
    }
}
