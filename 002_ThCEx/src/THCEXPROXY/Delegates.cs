/*
 * Defines a parameterless cancel-report handler and a progress handler taking an integer.
 */
namespace THCEXPROXY
{
    public delegate void CancelReportEventHandler();
    public delegate void ProgressEventHandler(int valeur);
}
