/*
 * Equality comparer matching ImageDataHolder entries by StitchingSequenceId, for hashed
 * collections or LINQ calls such as Distinct.
 */
using System.Collections.Generic;

namespace Mosaik
{
    public class StitchSequenceIdComparer : IEqualityComparer<ImageDataHolder>
    {
        #region Implementation of IEqualityComparer<in ImageDataHolder>

        public bool Equals(ImageDataHolder x, ImageDataHolder y)
        {
            return x.StitchingSequenceId == y.StitchingSequenceId;
        }

        public int GetHashCode(ImageDataHolder obj)
        {
            // The hash comes from the ToString text, not from the id.
            return obj.ToString().GetHashCode();
        }
        #endregion
    }
}
