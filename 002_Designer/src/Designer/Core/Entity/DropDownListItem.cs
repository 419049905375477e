using System;

namespace Designer.Core.Entity {
	/// <summary>
	/// A class represents an item in a DropDownList.
	/// </summary>
	[Serializable]
	public class DropDownListItem : ICloneable, IsEqual {

		private string text;

		/// <summary>
		/// Default constructor
		/// </summary>
		public DropDownListItem() { }

		/// <summary>
		/// Contructor with all parameters that can be copied.
		/// </summary>
		public DropDownListItem(string text) {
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
			// Only the text is copied; strings are immutable, so sharing the reference is enough
			// and the copy stays independent of the original.
			return new DropDownListItem(text);
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		public bool IsEqual(object obj) {
			// Other types and null both give false.
			DropDownListItem ddli = obj as DropDownListItem;
			if(ddli == null)
				return false;

			// Compares the text by value, so two items with null text are equal, and null never
			// equals an empty string.
			return text == ddli.text;
		}
	}
}
