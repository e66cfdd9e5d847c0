// Replacement for the anti-cheat plug-in's ObscuredInt: the value is kept XOR-ed with a random key
// of its own, never plain in memory.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        private int key;
        private int hiddenValue;

        private ObscuredInt(int pValue)
        {
            key = Random.Shared.Next();
            hiddenValue = pValue ^ key;
        }

        public static implicit operator ObscuredInt(int pValue) => new ObscuredInt(pValue);

        public static implicit operator int(ObscuredInt pValue) => pValue.hiddenValue ^ pValue.key;

        public override string ToString() => ((int)this).ToString();
    }
}
