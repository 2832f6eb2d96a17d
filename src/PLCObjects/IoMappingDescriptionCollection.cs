using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// Strongly typed collection of <see cref="IoMappingDescription"/> instances,
    /// Contains methods to get By name.
    /// </summary>
    public class IoMappingDescriptionCollection : IIoMappingDescriptionCollection, ICollection<IIoMappingDescription>
    {
        #region Private field

        /// <summary>
        /// Keys are property names and values are IoMappingDescription instances, so each name
        /// appears at most once and enumeration order is not defined.
        /// </summary>
        private Hashtable innerCollection = new Hashtable();

        #endregion

        #region IIoMappingDescriptionCollection Methods

        /// <summary>
        /// add the IoMapping description to the collection
        /// </summary>
        /// <param name="propertyName">the IoMapping name</param>
        /// <param name="mask">the IoMapping mask</param>
        public void AddMapping(string propertyName, ushort mask)
        {
            // Empty names are rejected the same way as null names, so the same
            // ArgumentNullException covers both cases.
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException("propertyName");
            }

            // A duplicate name is ignored silently. The first mask stays in place and no exception
            // is thrown.
            if (!this.innerCollection.ContainsKey(propertyName))
            {
                // A new description is always built from the name and mask, so the stored object
                // is never the instance the caller passed in.
                this.innerCollection.Add(propertyName, new IoMappingDescription(propertyName, mask));
            }
        }

        /// <summary>
        /// Gets a <see cref="IoMappingDescription"/> by its name
        /// </summary>
        /// <param name="propertyName">The IoMappingDescription name</param>
        /// <returns>The <see cref="IoMappingDescription"/></returns>
        public IIoMappingDescription GetByPropertyName(string propertyName)
        {
            // An unknown name gives null rather than an exception. A null name makes the Hashtable
            // throw.
            if (!this.innerCollection.ContainsKey(propertyName))
            {
                return null;
            }

            return this.innerCollection[propertyName] as IIoMappingDescription;
        }

        #endregion

        #region ICollection<IIoMappingDescription> Members
        /// <summary>
        /// Adds an item to the collection.
        /// </summary>
        /// <param name="item">The object to add to the collection.</param>
        public void Add(IIoMappingDescription item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // Only the name and mask are copied in. Add with an existing name changes nothing, yet
            // Count does not grow.
            this.AddMapping(item.PropertyName, item.Mask);
        }

        /// <summary>
        /// Removes all items from the collection.
        /// </summary>
        public void Clear()
        {
            this.innerCollection.Clear();
        }

        /// <summary>
        /// Determines whether the collection contains a specific value.
        /// </summary>
        /// <param name="item">The object to locate in the collection.</param>
        /// <returns>True if item is found in the collection; otherwise, false.</returns>
        public bool Contains(IIoMappingDescription item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // A match needs both the same name and the same mask. The same name with a different
            // mask counts as not contained.
            IIoMappingDescription desc = this.GetByPropertyName(item.PropertyName);

            return desc != null && desc.Mask == item.Mask;
        }

        /// <summary>
        /// Copies to.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="arrayIndex">Index of the array.</param>
        public void CopyTo(IIoMappingDescription[] array, int arrayIndex)
        {
            this.innerCollection.Values.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Gets the number of elements contained in the collection.
        /// </summary>
        /// <returns>The number of elements contained in the collection.</returns>
        public int Count
        {
            get { return this.innerCollection.Count; }
        }

        /// <summary>
        /// Gets a value indicating whether the collection is read-only.
        /// </summary>
        /// <returns>true if the collection is read-only; otherwise, false.</returns>
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the collection.
        /// </summary>
        /// <param name="item">The object to remove from the collection.</param>
        /// <returns>true if item is successfully removed from the collection; otherwise, false. This method also returns false if item is not found in the collection.</returns>
        public bool Remove(IIoMappingDescription item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // Removal matches by name only and ignores the mask. This differs from Contains, which
            // also compares the mask.
            if (this.innerCollection.ContainsKey(item.PropertyName))
            {
                this.innerCollection.Remove(item.PropertyName);

                return true;
            }

            return false;
        }
        #endregion

        #region IEnumerable<IIoMappingDescription> Members

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.Generic.IEnumerator`1" /> object that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<IIoMappingDescription> GetEnumerator()
        {
            // The values are cast lazily, so adding or removing during enumeration makes the
            // Hashtable enumerator throw.
            return innerCollection.Values.Cast<IIoMappingDescription>().GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.innerCollection.Values.GetEnumerator();
        }

        #endregion
    }
}
