/*
 * Marker attribute whose constructor takes one string and stores nothing from it.
 */
using System;

namespace App
{
    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
