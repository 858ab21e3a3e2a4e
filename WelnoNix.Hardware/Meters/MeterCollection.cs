/*
 * Keyed collection of meters indexed by each meter's Id; adding a second meter with an existing Id
 * throws.
 */
using System;
using System.Collections.ObjectModel;

namespace WelnoNix.Hardware.Meters
{
    public class MeterCollection : KeyedCollection<Guid, MeterBase>
    {
        protected override Guid GetKeyForItem(MeterBase item)
        {
            return item.Id;
        }
    }
}
