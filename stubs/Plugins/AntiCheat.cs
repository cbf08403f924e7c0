// Stand-in for the Anti-Cheat Toolkit's obscured types: values kept XOR-ed with a per-instance key.
using System;
using CodeStage.AntiCheat.Core;

namespace CodeStage.AntiCheat.Core
{
    /// <summary>Gives the crypto keys of new obscured values.</summary>
    public static class CryptoKeys
    {
        static readonly Random random = new Random();

        /// <summary>A random non-zero key.</summary>
        public static int Next()
        {
            return random.Next(1, int.MaxValue);
        }
    }
}

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// An int held as hiddenValue = value ^ currentCryptoKey. Acts as a plain int through implicit
    /// conversions; default (both fields 0) is 0. Public fields so JSON serializers round-trip it.
    /// </summary>
    [Serializable]
    public struct ObscuredInt
    {
        public int hiddenValue;
        public int currentCryptoKey;

        ObscuredInt(int _value)
        {
            currentCryptoKey = CryptoKeys.Next();
            hiddenValue = _value ^ currentCryptoKey;
        }

        int Value => hiddenValue ^ currentCryptoKey;

        public static implicit operator ObscuredInt(int _value) => new ObscuredInt(_value);
        public static implicit operator int(ObscuredInt _value) => _value.Value;
        public static ObscuredInt operator ++(ObscuredInt _value) => new ObscuredInt(_value.Value + 1);
        public static ObscuredInt operator --(ObscuredInt _value) => new ObscuredInt(_value.Value - 1);

        public override string ToString() => Value.ToString();
        public string ToString(string _format) => Value.ToString(_format);
    }

    /// <summary>A float held as hiddenValue = (its bit pattern) ^ currentCryptoKey; otherwise as ObscuredInt.</summary>
    [Serializable]
    public struct ObscuredFloat
    {
        public int hiddenValue;
        public int currentCryptoKey;

        ObscuredFloat(float _value)
        {
            currentCryptoKey = CryptoKeys.Next();
            hiddenValue = BitConverter.SingleToInt32Bits(_value) ^ currentCryptoKey;
        }

        float Value => BitConverter.Int32BitsToSingle(hiddenValue ^ currentCryptoKey);

        public static implicit operator ObscuredFloat(float _value) => new ObscuredFloat(_value);
        public static implicit operator float(ObscuredFloat _value) => _value.Value;
    }

    /// <summary>A bool held as hiddenValue = (1 or 0) ^ currentCryptoKey; otherwise as ObscuredInt.</summary>
    [Serializable]
    public struct ObscuredBool
    {
        public int hiddenValue;
        public int currentCryptoKey;

        ObscuredBool(bool _value)
        {
            currentCryptoKey = CryptoKeys.Next();
            hiddenValue = (_value ? 1 : 0) ^ currentCryptoKey;
        }

        bool Value => (hiddenValue ^ currentCryptoKey) != 0;

        public static implicit operator ObscuredBool(bool _value) => new ObscuredBool(_value);
        public static implicit operator bool(ObscuredBool _value) => _value.Value;
    }
}
