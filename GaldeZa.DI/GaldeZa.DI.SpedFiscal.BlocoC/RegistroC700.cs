/*
 * Declares the eight field objects of the C700 record, from model code through master file key,
 * and a constructor that passes C700 to the Registro base. The constructor makes no AddField call,
 * and the class declares no Append of its own.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC700 : Registro, IRegistroEstabelecimento
    {
        private readonly Alpha _numCodModelo = new Alpha("COD_MOD", 2, isFixed: true);
        private readonly Numerico _serie = new Numerico("SER", 4, false, false, 0);
        private readonly Numerico _numOrdemInicial = new Numerico("NRO_ORD_INI", 9, false, false, 0);
        private readonly Numerico _numOrdemFinal = new Numerico("NRO_ORD_FIN", 9, false, false, 0);
        private readonly NumericoData _dataDocIni = new NumericoData("DT_DOC_INI", true);
        private readonly NumericoData _dataDocFin = new NumericoData("DT_DOC_FIN", true);
        private readonly Alpha _nomeArquivoMestre = new Alpha("NOM_MEST", 15, false);
        private readonly Alpha _chaveArquivoMestre = new Alpha("CHV_COD_DIG", 32, false);

        public RegistroC700()
            : base("C700")
        {
        }
    }
}
