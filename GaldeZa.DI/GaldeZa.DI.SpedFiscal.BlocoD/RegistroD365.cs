/*
 * Declares the D365 record with a partial totaliser code, its accumulated value, a totaliser
 * number and a description; the constructor only passes the register code to the base.
 */
namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Campos;

    public class RegistroD365 : Registro, IRegistroMovimentoFilho
    {
        private readonly Alpha _codTotalizador = new Alpha("COD_TOT_PAR", 7, false, false, null);
        private readonly Numerico _valorAcumulado = new Numerico("VLR_ACUM_TOT", 18, false, false, 2);
        private readonly Numerico _numTotalizador = new Numerico("NR_TOT", 2, true, false, 0);
        private readonly Alpha _descricao = new Alpha("DESCR_NR_TOT", 255, false, false, null);

        public RegistroD365() : base("D365") {}
    }
}
