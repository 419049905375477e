namespace Designer.Core.Entity
{
    using System;
    
    
    /// <summary>
    /// Header item
    /// </summary>
    [Serializable()]
    public class AccordionItem : ICloneable, IsEqual
    {
        private string text;
        
        /// <summary>
        /// Create new instance of AccordionItem
        /// </summary>
        public AccordionItem()
        {
        }
        
        /// <summary>
        /// Create new instance of AccordionItem
        /// </summary>
        /// <param name="text">Header text</param>
        public AccordionItem(string text)
        {
            this.text = text;
        }
        
        /// <summary>
        /// Gets or sets item's text
        /// </summary>
        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                this.text = value;
            }
        }
        
        /// <summary>
        /// Creates new object with items which equals to items from current object
        /// </summary>
        /// <returns>New object</returns>
        public object Clone()
        {
            // The string reference is shared, but strings are immutable, so the copy stays
            // independent.
            return new AccordionItem(this.text);
        }
        
        /// <summary>
        /// Compare items
        /// Checks the equivalence of argument items with the current item
        /// </summary>
        /// <param name="obj">The object that need to compare with the current item</param>
        /// <returns>True - if the argument items is equal the items of the current item, otherwise - false</returns>
        public bool IsEqual(object obj)
        {
            // A null or non-AccordionItem argument yields false. Subclass instances are still
            // compared.
            AccordionItem value = (obj as AccordionItem);
            if ((value != null))
            {
                // String == compares by value, ordinally. Two items whose text is null count as
                // equal.
                if ((this.text == value.text))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
