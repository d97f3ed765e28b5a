// Stand-in for the device platform's XAML loader: builds a view tree from a class's embedded XAML.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Tizen.NUI.BaseComponents;

namespace Tizen.NUI.Xaml;

/// <summary>
/// Reads the embedded XAML named after a class and applies it to an object by reflection. Load
/// finds the resource and returns the x:Name table. Fill sets each attribute through Set, and for
/// each child element it either sets the single nested object of an Owner.Property element or
/// passes a new object to the target's Add(View) method. Attribute text goes through Value, which
/// evaluates {prefix:Name ...} markup extensions, and then through Parse.
/// </summary>
public static class XamlLoader
{
    private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2009/xaml";

    /// <summary>
    /// Applies the attributes and children of the embedded "TypeName.xaml" of the type's assembly
    /// to <paramref name="root"/> and returns the objects by x:Name.
    /// </summary>
    public static Dictionary<string, object> Load(object root, Type type)
    {
        string file = type.Name + ".xaml";
        string resource = type.Assembly.GetManifestResourceNames()
            .FirstOrDefault(n => n == file || n.EndsWith("." + file)) ?? throw new InvalidOperationException("No embedded " + file);
        var names = new Dictionary<string, object>();
        using (var stream = type.Assembly.GetManifestResourceStream(resource))
        {
            Fill(root, XElement.Load(stream), names);
        }

        return names;
    }

    /// <summary>The public property of that name declared on the most derived type.</summary>
    internal static PropertyInfo FindProperty(Type type, string name)
    {
        for (var t = type; t != null; t = t.BaseType)
        {
            var property = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (property != null)
            {
                return property;
            }
        }

        return null;
    }

    /// <summary>Parses a string for the type; changes a number to a number type.</summary>
    internal static object ConvertTo(object value, Type type)
    {
        if (value is string text)
        {
            return Parse(text, type);
        }

        if (value == null || type.IsInstanceOfType(value))
        {
            return value;
        }

        return type.IsPrimitive ? Convert.ChangeType(value, type, CultureInfo.InvariantCulture) : value;
    }

    private static void Fill(object target, XElement element, Dictionary<string, object> names)
    {
        if (element.Attribute(X + "Name") is XAttribute name)
        {
            names[name.Value] = target;
        }

        foreach (var attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name.Namespace != X))
        {
            Set(target, element, attribute.Name.LocalName, attribute.Value);
        }

        foreach (var child in element.Elements())
        {
            string local = child.Name.LocalName;
            if (local.Contains('.'))
            {
                Set(target, element, local.Substring(local.IndexOf('.') + 1), Create(child.Elements().Single(), names));
            }
            else
            {
                target.GetType().GetMethod("Add", new[] { typeof(View) }).Invoke(target, new[] { Create(child, names) });
            }
        }
    }

    private static object Create(XElement element, Dictionary<string, object> names)
    {
        object created = Activator.CreateInstance(FindType(element.Name));
        Fill(created, element, names);
        return created;
    }

    // clr-namespace:Ns gives Ns.Name in any loaded assembly; the default namespace, Tizen.NUI types.
    private static Type FindType(XName name)
    {
        string ns = name.NamespaceName;
        var found = ns.StartsWith("clr-namespace:")
            ? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(ns.Substring(14).Split(';')[0] + "." + name.LocalName))
            : new[] { "", ".BaseComponents", ".Components" }
                .Select(n => typeof(View).Assembly.GetType("Tizen.NUI" + n + "." + name.LocalName));
        return found.FirstOrDefault(t => t != null) ?? throw new InvalidOperationException("No type for " + name);
    }

    // Owner.Name="v" goes to the static Owner.SetName(view, v).
    private static void Set(object target, XElement element, string name, object value)
    {
        int dot = name.IndexOf('.');
        if (dot > 0)
        {
            var owner = FindType(element.GetDefaultNamespace() + name.Substring(0, dot));
            var setter = owner.GetMethod("Set" + name.Substring(dot + 1));
            setter.Invoke(null, new[] { target, Value(value, setter.GetParameters()[1].ParameterType, element) });
        }
        else if (value is string text && text.StartsWith("{Binding"))
        {
            ((View)target).SetBinding(name, text.Substring(8).Trim(' ', '}').Replace("Path=", ""));
        }
        else
        {
            var property = FindProperty(target.GetType(), name) ?? throw new MissingMemberException(target.GetType().Name, name);
            property.SetValue(target, Value(value, property.PropertyType, element));
        }
    }

    // {prefix:Name K=V, ...} is the value provided by a NameExtension with those properties.
    private static object Value(object value, Type type, XElement element)
    {
        if (value is string text && text.StartsWith("{"))
        {
            string[] parts = text.Trim('{', '}').Split(' ', 2);
            string[] typeName = parts[0].Split(':');
            object extension = Activator.CreateInstance(FindType(element.GetNamespaceOfPrefix(typeName[0]) + typeName[1] + "Extension"));
            foreach (var pair in parts.Skip(1).SelectMany(p => p.Split(',')).Select(p => p.Split('=')))
            {
                var property = FindProperty(extension.GetType(), pair[0].Trim());
                property.SetValue(extension, Parse(pair[1].Trim(), property.PropertyType));
            }

            // The stub hands ProvideValue a null service provider, unlike the platform's XAML
            // loader, which passes one in.
            value = ((IMarkupExtension)extension).ProvideValue(null);
        }

        return ConvertTo(value, type);
    }

    private static object Parse(string text, Type type)
    {
        if (text.Contains("*Resource*"))
        {
            string resource = Tizen.Applications.Application.Current.DirectoryInfo.Resource;
            text = text.Replace("*Resource*/", resource).Replace("*Resource*", resource);
        }

        if (type == typeof(string) || type == typeof(object))
        {
            return text;
        }

        if (type.IsEnum)
        {
            return Enum.Parse(type, text, true);
        }

        if (type == typeof(int) && !int.TryParse(text, out _))
        {
            return typeof(LayoutParamPolicies).GetField(text).GetValue(null);
        }

        if (type.IsPrimitive)
        {
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        // Colours and the like: a static member of that name, else the constructor taking the text.
        const BindingFlags named = BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase;
        return type.GetField(text, named)?.GetValue(null) ?? type.GetProperty(text, named)?.GetValue(null)
            ?? Activator.CreateInstance(type, text);
    }
}
