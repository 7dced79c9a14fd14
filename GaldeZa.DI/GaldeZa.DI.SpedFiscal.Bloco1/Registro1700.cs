/*
 * Writes one record 1700 line per row of the store's DocumentosFiscaisUtilizados1700s, each
 * followed at once by the lines of its child records. For every parent row, the seven
 * identification fields are overwritten from that row and the line is appended. Then the 1710 rows
 * whose Reg1700Id equals the parent's Id are read through DBGaldeZa.GetAll and handed to each
 * child in list order. Appending before the children run is what puts each parent line ahead of
 * its own children.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1700 : Registro
    {
        #region Propriedades

        private readonly IFiscalStore _fiscalStore;
        /// <summary>
        /// The children are kept here so Append can call their IRegistroFilho overload directly;
        /// the same objects are also added to the base Registros.
        /// </summary>
        private readonly List<IRegistroFilho> _registrosFilhos;

        private readonly NumericoCodigoIdentificacao _codigoDispositivo = new NumericoCodigoIdentificacao("COD_DISP", 2, true);
        private readonly NumericoCodigoIdentificacao _codigoModelo = new NumericoCodigoIdentificacao("COD_MOD", 2, true);
        private readonly NumericoCodigoIdentificacao _serie = new NumericoCodigoIdentificacao("SER", 4, true);
        private readonly NumericoCodigoIdentificacao _sub = new NumericoCodigoIdentificacao("SUB", 3, true);
        private readonly NumericoCodigoIdentificacao _numeroDispositivoInic = new NumericoCodigoIdentificacao("NUM_DOC_INI", 12, true);
        private readonly NumericoCodigoIdentificacao _numeroDispositivoFin = new NumericoCodigoIdentificacao("NUM_DOC_FIN", 12, true);
        private readonly NumericoCodigoIdentificacao _numeroAutorizacao = new NumericoCodigoIdentificacao("NUM_AUT", 60, true);

        #endregion

        public Registro1700(IFiscalStore fiscalStore, List<IRegistroFilho> registrosFilhos) : base("1700")
        {
            _fiscalStore = fiscalStore;
            _registrosFilhos = registrosFilhos;

            // The items are copied into Registros only now, but the list itself is kept by
            // reference. A child the caller adds to the list later still reaches Append, yet never
            // reaches Registros.
            registrosFilhos.ForEach(c => { Registros.Add(c); });

            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoDispositivo);
            AddField(_codigoModelo);
            AddField(_serie);
            AddField(_sub);
            AddField(_numeroDispositivoInic);
            AddField(_numeroDispositivoFin);
            AddField(_numeroAutorizacao);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var documentosFiscaisUtilizados in _fiscalStore.DocumentosFiscaisUtilizados1700s)
            {
                _codigoDispositivo.Value = documentosFiscaisUtilizados.CodigoDispositivoAutorizado;
                _codigoModelo.Value = documentosFiscaisUtilizados.CodModeloSap;
                _serie.Value = documentosFiscaisUtilizados.SerieDoDispositivo;
                _sub.Value = documentosFiscaisUtilizados.SubSerieDoDispositivo;
                _numeroDispositivoInic.Value = documentosFiscaisUtilizados.NumeroDispositivoAutorizadoInicial;
                _numeroDispositivoFin.Value = documentosFiscaisUtilizados.NumeroDispositivoAutorizadoFinal;
                _numeroAutorizacao.Value = documentosFiscaisUtilizados.NumeroAutorizacao;

                AppendLine(stringBuilder);

                // There is one query per parent row. The child receives whatever GetAll returns,
                // and Registro1710 writes lines only when that result is a List of
                // DocomentoFiscalInutilizado1710.
                var documentosFiscais = DBGaldeZa.GetAll<SpedFiscal1700.DocomentoFiscalInutilizado1710>(
                    new KeyValuePair<string, object>(SpedFiscal1700.DocomentoFiscalInutilizado1710.FieldsName.Reg1700Id, documentosFiscaisUtilizados.Id));

                // Every child gets the same rows; with an empty result Registro1710 writes nothing
                // under this parent.
                foreach (var filho in _registrosFilhos)
                {
                    filho.Append(stringBuilder, documentosFiscais);
                }
            }
        }
    }
}
