/*
 * Empty internal marker attribute; it carries no data and holds no logic itself.
 */
using System;

namespace PropertyChanged
{
    internal sealed class DoNotNotifyAttribute : Attribute
    {
    }
}
