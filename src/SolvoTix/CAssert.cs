/*
 * Reports missing object references with Debug.LogError rather than throwing. IsAssigned checks
 * one reference and names the caller's file and line, which the compiler fills in; AutoCheck finds
 * a component's serialized object fields by reflection.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace SolvoTix
{
    /// <summary>
    /// Reports unassigned references through Debug.LogError.
    /// </summary>
    public static class CAssert
    {
        public static void IsAssigned(UnityEngine.Object pReference, [CallerFilePath] string pFile = "", [CallerLineNumber] int pLine = 0)
        {
            if (pReference == null)
                Debug.LogError("Reference is not assigned (" + System.IO.Path.GetFileName(pFile) + ":" + pLine + ").");
        }

        /// <summary>
        /// Reports each [SerializeField] object reference of the component that is not assigned.
        /// </summary>
        public static void AutoCheck(MonoBehaviour pComponent)
        {
            // Walks from the concrete type up to, but not including, MonoBehaviour; with
            // DeclaredOnly each level lists just its own fields, so a base class's private fields
            // are checked once each.
            for (Type type = pComponent.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // The cast to UnityEngine.Object makes == use Unity's null rule, so a
                    // destroyed reference also counts as unassigned.
                    if (field.IsDefined(typeof(SerializeField)) && typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType)
                        && (UnityEngine.Object)field.GetValue(pComponent) == null)
                        Debug.LogError(type.Name + "." + field.Name + " is not assigned.", pComponent);
                }
            }
        }
    }
}
