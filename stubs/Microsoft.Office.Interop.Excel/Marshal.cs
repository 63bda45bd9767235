// Stand-in for the COM release that MainForm.WriteInExcel calls: there is no COM here, and Mono's
// System.Runtime.InteropServices.Marshal.ReleaseComObject throws for any object that is not a COM
// wrapper. This global-namespace class is found before that one.
public static class Marshal
{
    public static int ReleaseComObject(object o)
    {
        return 0;
    }
}
