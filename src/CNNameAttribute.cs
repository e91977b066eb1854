/*
 * Field attribute holding one display name, stored in its public name field.
 */
using System;

/// <summary>
/// 字段在检视面板中显示的中文名
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class CNNameAttribute : Attribute
{
    public string name;

    public CNNameAttribute(string name)
    {
        this.name = name;
    }
}
