namespace GaldeZa.DI.Dirf
{
    // resumo natureza declarante dirf
    //Código
    //0 - Pessoa Jurídica
    //1 - Administração Pública Federal
    //2 - Administração Pública do Distrito Federal
    //3 - Economia Mista Federal
    //4 - Economia Mista do Distrito Federal
    //8 – Demais pessoas jurídicas com natureza jurídica
public enum DirfNaturezaDeclaranteEnum
    {
        /// <summary>
        /// Zero is Pessoajuridica, so an unset value reads as that.
        /// </summary>
        Pessoajuridica = 0,
        AdministracaoPublicaFederal = 1,
        AdministracaoDistritoFederal = 2,
        EconomiaMistaFederal = 3,
        EconomiaMistaDistritoFederal = 4,
        /// <summary>
        /// Jumps from 4 to 8, so casting 5 to 7 gives unnamed members.
        /// </summary>
        NaturezaJuridica = 8
    }
}
