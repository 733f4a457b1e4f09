// Stand-in for the gmse imaging library's older namespace gmseImaging20. ImagingInterface's Scan.cs
// names it in a using directive but uses nothing from it; this empty class only makes it exist.
namespace gmseImaging20
{
    internal static class Namespace
    {
    }
}
