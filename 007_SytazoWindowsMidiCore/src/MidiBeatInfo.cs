/*
 * Holds a time signature's upper and lower numbers as two positive integers, starting at 3 over 4.
 */
using System;

namespace Sytazo.Windows.MidiCore
{
    public class MidiBeatInfo
    {
        private int _molecule;
        private int _denominator;

        public MidiBeatInfo()
        {
            Molecule = 3;
            Denominator = 4;
        }
        
        public int Molecule
        {
            get => _molecule;
            // Zero or negative values throw ArgumentOutOfRangeException before the field changes,
            // so the upper number always stays at least 1.
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException(nameof(value), "节拍分子必须是正整数");
                }

                _molecule = value;
            }
        }

        public int Denominator
        {
            get => _denominator;
            // Same rule as the upper number: a value below 1 throws and leaves the old value in
            // place.
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException(nameof(value), "节拍分母必须是正整数");
                }

                _denominator = value;
            }
        }
    }
}
