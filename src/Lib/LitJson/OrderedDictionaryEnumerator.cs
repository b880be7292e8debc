#region Header
/**
 * OrderedDictionaryEnumerator.cs
 *   Dictionary enumerator designed to be used by
 *   OrderedDictionary.
 **/
#endregion

#region Using Statements
using System.Collections;
using System.Collections.Generic;
#endregion

namespace LitJson
{
    /// <summary>
    /// Enumerator designed for the OrderedDictionary class.
    /// </summary>
	internal class OrderedDictionaryEnumerator : IEnumerator, IDictionaryEnumerator
	{
	    /// <summary>
	    /// Every member delegates to this pair enumerator, so the order of entries comes from
	    /// whatever sequence produced it.
	    /// </summary>
	    private IEnumerator<KeyValuePair<string, JsonData>> list_enumerator;

		/// <summary>
		/// Non-generic enumeration therefore yields DictionaryEntry values.
		/// </summary>
		public object Current {
			get { return Entry; }
		}

		public DictionaryEntry Entry {
			get {
                // Valid only after MoveNext has returned true, and each read builds a new
                // DictionaryEntry from the current pair.
                KeyValuePair<string, JsonData> curr = list_enumerator.Current;
				return new DictionaryEntry (curr.Key, curr.Value);
			}
		}

		public object Key {
			get { return list_enumerator.Current.Key; }
		}

		public object Value {
			get { return list_enumerator.Current.Value; }
		}

        public OrderedDictionaryEnumerator(IEnumerator<KeyValuePair<string, JsonData>> enumerator)
		{
			this.list_enumerator = enumerator;
		}

		public bool MoveNext ()
		{
			return list_enumerator.MoveNext ();
		}

		/// <summary>
		/// Reset is passed straight through, so whether it works depends on the wrapped enumerator.
		/// </summary>
		public void Reset ()
		{
			list_enumerator.Reset ();
		}
	}
}
