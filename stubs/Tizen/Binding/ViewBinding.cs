// Stand-in for the device platform's binding: a view's binding context and bound properties.
using System.Collections.Generic;
using System.ComponentModel;
using Tizen.NUI.Xaml;

namespace Tizen.NUI.BaseComponents;

public partial class View
{
    private readonly Dictionary<string, string> bindings = new Dictionary<string, string>();
    private object bindingContext;
    private bool ownBindingContext;
    private INotifyPropertyChanged watchedContext;

    /// <summary>
    /// Source of the view's bindings; flows to children (also ones added later) without a context
    /// of their own.
    /// </summary>
    public object BindingContext
    {
        get => bindingContext;
        set
        {
            ownBindingContext = value != null;
            SetContext(value);
        }
    }

    /// <summary>Sets the property from the context's property at <paramref name="path"/>, also on changes.</summary>
    internal void SetBinding(string propertyName, string path)
    {
        bindings[propertyName] = path;
        ApplyBindings(null, null);
    }

    partial void OnChildAddedForBinding(View child)
    {
        if (!child.ownBindingContext)
        {
            child.SetContext(bindingContext);
        }
    }

    private void SetContext(object context)
    {
        bindingContext = context;
        ApplyBindings(null, null);
        foreach (View child in Children)
        {
            OnChildAddedForBinding(child);
        }
    }

    // Applies the bindings (only those on the changed path, if given); no source property, no change.
    private void ApplyBindings(object sender, PropertyChangedEventArgs changed)
    {
        if (bindings.Count > 0 && watchedContext != bindingContext)
        {
            if (watchedContext != null)
            {
                watchedContext.PropertyChanged -= ApplyBindings;
            }

            watchedContext = bindingContext as INotifyPropertyChanged;
            if (watchedContext != null)
            {
                watchedContext.PropertyChanged += ApplyBindings;
            }
        }

        foreach (var binding in bindings)
        {
            var source = bindingContext == null ? null : XamlLoader.FindProperty(bindingContext.GetType(), binding.Value);
            if (source != null && (string.IsNullOrEmpty(changed?.PropertyName) || changed.PropertyName == binding.Value))
            {
                var target = XamlLoader.FindProperty(GetType(), binding.Key);
                target.SetValue(this, XamlLoader.ConvertTo(source.GetValue(bindingContext), target.PropertyType));
            }
        }
    }
}
