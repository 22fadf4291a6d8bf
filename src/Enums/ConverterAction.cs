/*
 * Lists three actions: Convert, SampleSelected and SampleFavourites; Convert is the default value
 * 0.
 */
using System;

namespace Converter4Video.Enums
{
    public enum ConverterAction
    {
        Convert, SampleSelected, SampleFavourites
    }
}
