/*
 * Flag values that a resource update takes to keep or replace existing values.
 */
using System;

namespace ZenviRex.LocalizationLibrary.Attributes
{
    [Flags]
    public enum VersionConflictPolicy:uint
    {
        KeepExisting = 0x1,
        OverrideExisting = 0x2      
    }
}
