// Stand-in for the device platform's XAML build: the attributes and the markup extension interface.
using System;

namespace Tizen.NUI.Xaml;

/// <summary>Names the XAML file of a class; the stand-in finds the file by class name instead.</summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class XamlFilePathAttribute : Attribute
{
    public XamlFilePathAttribute(string filePath)
    {
    }
}

public enum XamlCompilationOptions
{
    Skip,
    Compile,
}

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly)]
public sealed class XamlCompilationAttribute : Attribute
{
    public XamlCompilationAttribute(XamlCompilationOptions compilationOptions)
    {
    }
}

/// <summary>Gives the value of <c>{prefix:Name K=V, ...}</c> in XAML (type NameExtension, K set to V).</summary>
public interface IMarkupExtension
{
    object ProvideValue(IServiceProvider serviceProvider);
}
