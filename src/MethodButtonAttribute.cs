/*
 * Property attribute that records a method name, a button label, a useValue flag and the
 * BindingFlags used to look the method up by reflection. Every overload forwards to the
 * four-argument constructor.
 */
using UnityEngine;
using System.Reflection;

public class MethodButtonAttribute : PropertyAttribute
{   
    public string methodName;
    public string buttonName;
    public bool useValue;
    public BindingFlags flags;
    public  MethodButtonAttribute(string methodName, string buttonName, bool useValue, BindingFlags flags = BindingFlags.Instance | BindingFlags.Public) { 
        this.methodName = methodName;
        this.buttonName = buttonName;
        this.useValue = useValue;
        this.flags = flags;
    }
    /// <summary>
    /// Shorter overloads default buttonName to methodName, useValue to false and flags to public
    /// instance members; for example, MethodButton("UpdateUi") gives the label UpdateUi, useValue
    /// false and Instance | Public.
    /// </summary>
    public MethodButtonAttribute(string methodName, bool useValue, BindingFlags flags) : this(methodName, methodName, useValue, flags) { }
    public MethodButtonAttribute(string methodName, bool useValue) : this(methodName, methodName, useValue, BindingFlags.Instance | BindingFlags.Public) { }

    public MethodButtonAttribute(string methodName, string buttonName, BindingFlags flags) : this(methodName, buttonName, false, flags) { }
    public MethodButtonAttribute(string methodName, string buttonName) : this(methodName, buttonName, false, BindingFlags.Instance | BindingFlags.Public) { }

    public MethodButtonAttribute(string methodName, BindingFlags flags) : this(methodName, methodName, false, flags) { }
    public MethodButtonAttribute(string methodName) : this(methodName, methodName, false, BindingFlags.Instance | BindingFlags.Public) { }
}
