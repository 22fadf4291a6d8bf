/*
 * Models a target video resolution by display name and pixel height, with nine predefined values;
 * AUTO has height 0 and the name ModelNameHelper.AUTO. Equality and hashing use both Name and
 * Height. Two resolutions with the same height but different names are therefore unequal, and ==
 * goes through this value equality.
 */
using System;
using System.Collections.Generic;

namespace Converter4Video.Model.Formats
{
    public class Resolution: IEquatable<Resolution>
    {
        #region STANDARD DEFINITIONS       
        /// <summary>
        /// Height 0 marks the automatic option, and the other entries run from 4320 down to 144.
        /// </summary>
        public static readonly Resolution AUTO = new Resolution(ModelNameHelper.AUTO, 0);
        public static readonly Resolution UHD8K = new Resolution("8k UHD (4320p)", 4320);
        public static readonly Resolution UHD4K = new Resolution("4k UHD (2160p)", 2160);
        public static readonly Resolution FULLHD = new Resolution("Full HD (1080p)", 1080);
        public static readonly Resolution HD = new Resolution("HD (720p)", 720);
        public static readonly Resolution SD = new Resolution("SD (480p)", 480);
        public static readonly Resolution LD360 = new Resolution("LD (360p)", 360);
        public static readonly Resolution LD240 = new Resolution("LD (240p)", 240);
        public static readonly Resolution LD144 = new Resolution("LD (144p)", 144);

        /// <summary>
        /// AUTO comes first, then the heights in descending order. The private setter stops other
        /// classes from replacing the array, but its elements can still be changed.
        /// </summary>
        public static Resolution[] ALL_OPTIONS { get; private set; } = new Resolution[]
        {
            AUTO, UHD8K, UHD4K, FULLHD, HD, SD, LD360, LD240, LD144,
        };

        #endregion STANDARD DEFINITIONS

        public string Name { get; set; }
        public int Height { get; set; }
        
        public Resolution(string name, int height)
        {
            this.Name = name;
            this.Height = height;
        }

        /// <summary>
        /// Leaves Name null and Height 0. Equals calls Name.Equals, so Name must be set before such
        /// an instance is compared.
        /// </summary>
        public Resolution()
        {
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as Resolution);
        }

        public bool Equals(Resolution other)
        {
            // Names are compared ordinally and are case-sensitive, so "hd (720p)" with height 720
            // does not equal HD.
            return other != null &&
                   this.Name.Equals(other.Name) &&
                   this.Height.Equals(other.Height);
        }

        public static bool operator ==(Resolution left, Resolution right)
        {
            // Two nulls are equal and one null is unequal; otherwise the comparer calls
            // Equals(Resolution).
            return EqualityComparer<Resolution>.Default.Equals(left, right);
        }

        public static bool operator !=(Resolution left, Resolution right)
        {
            return !(left == right);
        }

        public override int GetHashCode()
        {
            // Combines the Name and Height hashes by multiplying and adding, in line with Equals,
            // and overflow wraps silently.
            var hashCode = 1005756248;
            hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.Name);
            hashCode = (hashCode * -1521134295) + this.Height.GetHashCode();
            return hashCode;
        }
    }
}
