using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;

namespace Telvotec.Collections
{
    public static class Extensions
    {
        /// <summary>
        /// Sorts the collection in place by the comparison.
        /// </summary>
        public static void Sort<T>(this ObservableCollection<T> collection, Comparison<T> comparison)
        {
            var sorted = collection.ToList();
            sorted.Sort(comparison);
            for (int i = 0; i < sorted.Count; i++)
            {
                int old = collection.IndexOf(sorted[i]);
                if (old != i) collection.Move(old, i);
            }
        }

        /// <summary>
        /// A new dictionary with the keys of both; a key in both gets the value that merge makes
        /// of its group of values.
        /// </summary>
        public static Dictionary<string, string> Merge(Dictionary<string, string> first, Dictionary<string, string> second, Func<IGrouping<string, string>, string> merge)
        {
            return first.Concat(second).GroupBy(kv => kv.Key, kv => kv.Value).ToDictionary(g => g.Key, g => g.Count() > 1 ? merge(g) : g.First());
        }
    }
}

namespace Telvotec.Collections.Sort
{
    /// <summary>
    /// Orders strings with their numbers compared by value: "IN2" before "IN10".
    /// </summary>
    public class ComparerAlphaNumeric : IComparer, IComparer<string>
    {
        public static int Compare(string x, string y)
        {
            if (x == null || y == null) return string.Compare(x, y, StringComparison.Ordinal);
            var a = Regex.Split(x, "([0-9]+)");
            var b = Regex.Split(y, "([0-9]+)");
            for (int i = 0; i < a.Length && i < b.Length; i++)
            {
                int c;
                ulong na, nb;
                if (ulong.TryParse(a[i], out na) && ulong.TryParse(b[i], out nb))
                    c = na.CompareTo(nb);
                else
                    c = string.Compare(a[i], b[i], StringComparison.OrdinalIgnoreCase);
                if (c != 0) return c;
            }
            return a.Length.CompareTo(b.Length);
        }

        int IComparer<string>.Compare(string x, string y)
        {
            return Compare(x, y);
        }

        int IComparer.Compare(object x, object y)
        {
            return Compare(x == null ? null : x.ToString(), y == null ? null : y.ToString());
        }
    }
}

namespace Telvotec.ComponentModel
{
    /// <summary>
    /// Base for bindable objects: setting a property through OnPropertyChanged raises
    /// PropertyChanged only when the value changes.
    /// </summary>
    public abstract class NotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged<T>(T value, ref T field, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
