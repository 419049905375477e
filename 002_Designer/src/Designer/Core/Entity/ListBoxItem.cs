using System;

namespace Designer.Core.Entity {
	/// <summary>
	/// A class represents an item in a ListBox.
	/// </summary>
	[Serializable]
	public class ListBoxItem : ICloneable, IsEqual {

		private string text;

		/// <summary>
		/// Default constructor
		/// </summary>
		public ListBoxItem() { }

		/// <summary>
		/// Contructor with all parameters that can be copied.
		/// </summary>
		public ListBoxItem(string text) {
			this.text = text;
		}

		public string Text {
			get { return text; }
			set { text = value; }
		}

		/// <summary>
		/// Creates a new object that is a copy of the calling object.
		/// </summary>
		public object Clone() {
			// Only the text is copied; strings are immutable, so the clone and the original never
			// affect each other.
			return new ListBoxItem(text);
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		public bool IsEqual(object obj) {
			ListBoxItem li = obj as ListBoxItem;
			if(li == null)
				return false;

			// Text is compared by value; null matches only null, and a DropDownListItem with the
			// same text is never equal.
			return text == li.text;
		}
	}
}
