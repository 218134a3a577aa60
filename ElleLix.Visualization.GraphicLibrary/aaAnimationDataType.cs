/*
 * Int16 data kinds, each given its own bit from 0x1 to 0x400, with Undefined as 0.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System;

    public enum aaAnimationDataType : Int16
    {
        Undefined = 0x0,
        Discrete = 0x1,
        Analog = 0x2,
        String = 0x4,
        Time = 0x8,
        Linear = 0x10,
        TruthTable = 0x20,
        Array = 0x40,
        /// <summary>
        /// 128 is 0x80, the bit between Array and ElapsedTime.
        /// </summary>
        Enum = 128, 
        ElapsedTime = 0x100,
        Static = 0x200,
        Name = 0x400,
    }
}
