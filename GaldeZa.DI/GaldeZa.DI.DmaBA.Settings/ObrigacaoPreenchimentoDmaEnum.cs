/*
 * Obligation flag as an enum: 0 means without, 1 means with.
 */
namespace GaldeZa.DI.DmaBA.Settings
{
    public enum ObrigacaoPreenchimentoDmaEnum
    {
        SemObrigacao =0,
        ComObrigacao=1
    }
}
