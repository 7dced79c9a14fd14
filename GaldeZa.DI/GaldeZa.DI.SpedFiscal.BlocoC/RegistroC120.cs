/*
 * Writes C120 import lines for the movements of one document, one line per distinct import
 * document. The caller supplies the movements through Append(stringBuilder, movimentos), which
 * stores them in a field and then runs the key-based Append, so the list must be set before that
 * overload runs. Nothing is written unless every movement is an import. Each group then has to
 * pass ValidarRegistroC120 before its PIS and COFINS totals are summed and written.
 */
using System.Linq;
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Dominio.Invoice.Enumeradores;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC120 : Registro, IRegistroMovimentoFilho
    {
        #region Fields
        /// <summary>
        /// ValidarRegistroC120 uses this CFOP to exclude a group when there is no DI/RE and
        /// transport is by air.
        /// </summary>
        private const string _CFOPRemessa = "3949";
        private List<Movimento> _movimentos;
        private readonly Alpha _codCodImpor = new Alpha("COD_DOC_IMP", 1, false, true);
        private readonly Alpha _numDocImport = new Alpha("NUM_DOC__IMP", 12, false, true);
        private readonly Numerico _valorPis = new Numerico("PIS_IMP", 19, true, false, 2);
        private readonly Numerico _valorConfins = new Numerico("COFINS_IMP", 19, true, false, 2);
        private readonly Numerico _numDrawback = new Numerico("NUM_ACDRAW", 20, true, false, 0);
        #endregion

        #region Constructor
        public RegistroC120()
            : base("C120")
        {
            AddFields();
        }
        #endregion

        #region Methods
        private void AddFields()
        {
            AddField(_codCodImpor);
            AddField(_numDocImport);
            AddField(_valorPis);
            AddField(_valorConfins);
            AddField(_numDrawback);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // TrueForAll returns true for an empty list, so an empty movement list passes this
            // check and the loop below writes nothing.
            if (!_movimentos.TrueForAll(c => c.IsImportacao()))
                return;

            // Movements that share the import document type, number and drawback number collapse
            // into one line. For example, three items on the same import document give one line
            // with their PIS and COFINS summed.
            foreach (var grupImp in _movimentos.GroupBy(c => new { c.TipoDocumentoImportacao, c.NumeroDocumentoImportacao, c.NumeroDrawBack }))
            {
                var cfops = grupImp.Select(c => c.Cfop).ToList();
                // Max takes the largest numeric value among the group's items, so a single item
                // decides the DI/RE flag and the transport mode for the whole group.
                var possuiDIRE = (TipoDireEnum)grupImp.Max(c => c.PossuiDire);
                var viaTransporte = (ViaDeTransporteEnum)grupImp.Max(c => c.ViaTransporte);
                var numeroDocumentoImportacao = grupImp.Key.NumeroDocumentoImportacao;
                if (ValidarRegistroC120(cfops, possuiDIRE, viaTransporte, numeroDocumentoImportacao))
                {
                    _codCodImpor.Value = grupImp.Key.TipoDocumentoImportacao;
                    _numDocImport.Value = grupImp.Key.NumeroDocumentoImportacao;
                    _numDrawback.Value = grupImp.Key.NumeroDrawBack;
                    _valorPis.Value = grupImp.Sum(c => c.ValorPis);
                    _valorConfins.Value = grupImp.Sum(c => c.ValorCofins);

                    AppendLine(stringBuilder);
                }
            }
        }

        /// <summary>
        /// Returns false when the import document number is null or empty. It also returns false
        /// when CFOP 3949 is among the group's items while DI/RE is Nenhum and transport is Aerea.
        /// For example, CFOPs {"3102","3949"} with Nenhum and Aerea give false even though a number
        /// is present.
        /// </summary>
        public bool ValidarRegistroC120(List<string> cfops, TipoDireEnum possuiDIRE, ViaDeTransporteEnum viaTransporte, string numeroDocumentoImportacao)
        {
            bool temNumD = !string.IsNullOrEmpty(numeroDocumentoImportacao);
            bool csoExclSped = (cfops.Any(c => c == _CFOPRemessa) && possuiDIRE == TipoDireEnum.Nenhum && viaTransporte == ViaDeTransporteEnum.Aerea);
            if (!temNumD || csoExclSped)
            {
                return false;
            }

            return true;
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // The list is kept in a field because the inherited Append signature only receives the
            // key array.
            _movimentos = movimentos;
            Append(stringBuilder);
        }
        #endregion
    }
}
