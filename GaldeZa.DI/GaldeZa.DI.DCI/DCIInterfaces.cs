/*
 * Contract for items that check named fields and compare with another object; both methods return
 * nothing.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.DCI
{
    public interface IValidableItem
    {
        void ValidateFields(List<string> fieldsNames);
        void CheckIfIsEqual(object obj);
    }
}
