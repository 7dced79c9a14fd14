/*
 * Lists four origin categories, numbered 0 to 3 in declared order from Interna to Exterior.
 */
namespace GaldeZa.DI.SefII.Bloco8
{
    public enum OrigemEnum
    {
        ///<summary>Interna</summary>
        Interna,
        ///<summary>SulSudeste</summary>
        SulSudeste,
        ///<summary>OutrosEstados</summary>
        OutrosEstados,
        ///<summary>Exterior</summary>
        Exterior
    }
}
