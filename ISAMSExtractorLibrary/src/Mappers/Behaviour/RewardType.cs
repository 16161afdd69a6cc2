/*
 * Holds one reward or conduct type that RewardTypes fills in: an id, a positive flag, a name and a
 * category, each a plain property over its own field.
 */
using System;

namespace ISAMSExtractorLibrary.Mappers.Behaviour
{
    public class RewardType
    {
        private int id;
        /// <summary>
        /// Name and Category start as empty strings, so they are never null unless null is
        /// assigned.
        /// </summary>
        private string name = String.Empty;
        private string category = String.Empty;
        private Boolean positive;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public bool Positive
        {
            get { return positive; }
            set { positive = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Category
        {
            get { return category; }
            set { category = value; }
        }
    }
}
