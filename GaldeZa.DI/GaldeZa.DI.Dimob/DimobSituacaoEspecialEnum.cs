namespace GaldeZa.DI.Dimob
{
    //Situação especial
    public enum DimobSituacaoEspecialEnum
    {
        /// <summary>
        /// Zero is Normal, so an unset value means no special situation.
        /// </summary>
        Normal = 0, // Normal
        Extincao = 1, //Extinção
        Fusao = 2, //Fusão
        IncorporacaoIncorporada = 3, //Incorporada
        CisaoTotal = 4 //Cisão Total
    }
}
