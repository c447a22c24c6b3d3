/*
 * Declares three private instance fields for the partial class PPMDRAWOBJECT_MT.
 */
using System;
using zenraTra;

#pragma warning disable  1591

namespace PPM {
    [CLSCompliant(true)]
    public partial class PPMDRAWOBJECT_MT {
        BASIS_GLOBALS  BGlobals;
        PPMOBILE_GLOBALS  PPMGlobals;
        PPMOBILE_PROCS  PPMProcs;
    }
}
