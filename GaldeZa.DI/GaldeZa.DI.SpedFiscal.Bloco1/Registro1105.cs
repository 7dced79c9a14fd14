/*
 * Writes one "1105" record line for each item in a sequence of document items, filling six fields
 * from the item's properties. Items whose NaturezaId equals ExportacaoIndireta are followed at
 * once by the output of every child record. The constructor registers the children and fields
 * before any Append call. The field objects are reused for every item, so each line holds only the
 * values set just before its AppendLine call.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1105 : Registro, IRegistroFilho
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly List<IRegistroFilho> _registrosFilhos;
        private const int ExportacaoDireta = 0;
        private const int ExportacaoIndireta = 1;
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2);
        private readonly Alpha _serie = new Alpha("SERIE", 3);
        private readonly Numerico _numeroDocumento = new Numerico("NUM_DOC", 9, true, false, 0);
        private readonly Alpha _chave = new Alpha("CHV_NFE", 44);
        private readonly NumericoData _dataDocumento = new NumericoData("DT_DOC", true);
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60);

        public Registro1105(IFiscalStore fiscalStore, List<IRegistroFilho> registrosFilhos) : base("1105")
        {
            _fiscalStore = fiscalStore;
            _registrosFilhos = registrosFilhos;
            // The children go into the inherited Registros collection, and the same list is kept
            // so Append can call them directly.
            _registrosFilhos.ForEach(c => Registros.Add(c));
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoModelo);
            AddField(_serie);
            AddField(_numeroDocumento);
            AddField(_chave);
            AddField(_dataDocumento);
            AddField(_codigoItem);
        }

        /// <summary>
        /// This overload writes nothing, so output comes only from the enumerable overload below.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params dynamic[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<dynamic> registros)
        {
            foreach (var registro in registros)
            {
                // An item with an access key but no model code gets model "55". For example, a
                // non-empty ChaveAcesso with an empty CodigoModeloFiscal yields "55". Otherwise
                // the stored model code is used, even when it is empty.
                dynamic codigoModelo = !string.IsNullOrEmpty(registro.ChaveAcesso) && string.IsNullOrEmpty(registro.CodigoModeloFiscal)
                    ? "55"
                    : registro.CodigoModeloFiscal;

                _codigoModelo.Value = codigoModelo;
                _serie.Value = registro.SeriesStr;
                _numeroDocumento.Value = registro.Serial;
                _chave.Value = registro.ChaveAcesso;
                _dataDocumento.Value = registro.DocDate;
                _codigoItem.Value = registro.ItemCode;
                AppendLine(stringBuilder);

                if (registro.NaturezaId == ExportacaoIndireta)
                {
                    // Each child gets a one-element list holding the current item, so children see
                    // only the item just written.
                    var chaveRegistroSuprir = new List<dynamic>();
                    chaveRegistroSuprir.Add(registro);

                    foreach (IRegistroFilho filho in _registrosFilhos)
                        filho.Append(stringBuilder, chaveRegistroSuprir);
                }
            }
        }
    }
}
