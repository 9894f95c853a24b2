using System;
using System.Runtime.InteropServices;

// Host types of Images that the parts refer to; members are those the code calls.
namespace Images
{
    public enum TImageLocationsValues
    {
    }

}
