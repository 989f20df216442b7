/*
 * Formats any sequence as a bracketed, separated string, either on one line or with one item per
 * line. Every overload funnels into the one that takes a projection and a PrintDir. Without a
 * projection, each item goes through ToString<T>, which prints null items as "null".
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MIVEFEN.Localization.Extensions.Printables {
	public static class PrintableExtensions {
		public struct Options {
			public string opening;
			public string separator;
			public string ending;

			public Options(string opening, string separator, string ending) {
				this.opening = opening;
				this.separator = separator;
				this.ending = ending;
			}
		}

		static readonly Options horizontalOptions = new Options("{ ", ", ", " }");
		static readonly Options verticalOptions = new Options("{\n  ", ",\n  ", "\n}");

		static string ToString<T>(T item) {
			if(item == null) return "null";
			return item.ToString();
		}

		public static string ToPrintableString<T>(this IEnumerable<T> collection) {
			return ToPrintableString(collection, PrintDir.Horizontal);
		}
		public static string ToPrintableString<T>(this IEnumerable<T> collection, PrintDir dir) {
			return ToPrintableString<T, string>(collection, ToString<T>, dir);
		}

		public static string ToPrintableString<T,TOut>(this IEnumerable<T> collection, System.Func<T, TOut> func) {
			return ToPrintableString(collection, func, PrintDir.Horizontal);
		}

		public static string ToPrintableString<T,TOut>(this IEnumerable<T> collection, System.Func<T, TOut> func, PrintDir dir) {
			// Null and empty inputs get fixed strings instead of brackets. Example for 1, 2, 3:
			// Horizontal gives "{ 1, 2, 3 }", and any other PrintDir puts each item on its own
			// line, indented by two spaces.
			if(collection == null) return "<nullCollection>";

			// Count() walks the sequence once and the loop below walks it again, so the sequence
			// must yield the same items on each pass.
			int count = collection.Count();
			if(count == 0) return "{}";

			Options options = dir == PrintDir.Horizontal ? horizontalOptions : verticalOptions;
			

			StringBuilder sb = new StringBuilder();
			sb.Append(options.opening);
			
			using(var col = collection.GetEnumerator()) {
				// The first item is written before the loop so separators go only between items.
				// The count check above means this MoveNext finds an item.
				col.MoveNext();
				sb.Append(func.Invoke(col.Current));
				while(col.MoveNext()) {
					sb.Append(options.separator).Append(func.Invoke(col.Current));
				}
			}

			sb.Append(options.ending);
			return sb.ToString();
		}
	}
}
