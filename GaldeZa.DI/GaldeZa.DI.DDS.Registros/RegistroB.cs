/*
 * Writes one B line per legal basis referenced by the store's movements, looking up each
 * movement's CodigoAuxiliar in the DdsRegistroBaseLegal table. The same field objects are refilled
 * before AppendLine writes each line. Each written line raises both the total and the B counters
 * of the shared store.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.DDS.Layout;
using GaldeZa.DI.DDS.Settings;
using GaldeZa.DI.Sped;
using TaxOne.Framework.Constantes;
using TaxOne.Tipos;

namespace GaldeZa.DI.DDS.Registros
{
    public class RegistroB : RegistroDds
    {
        private readonly IDdsStore _ddsStore;
        private readonly NumericoDac _codigo = new NumericoDac("Código", 5, true, true);
        private readonly AlphaDac _tipo = new AlphaDac("Tipo", 1);
        private readonly AlphaDac _numero = new AlphaDac("Número", 5);
        private readonly NumericoDac _ano = new NumericoDac("Ano", 4, true, true);
        private readonly AlphaDac _artigo = new AlphaDac("Artigo", 4);
        private readonly AlphaDac _inciso = new AlphaDac("Inciso", 6);
        private readonly AlphaDac _paragrafo = new AlphaDac("Parágrafo", 3);
        private readonly AlphaDac _alinea = new AlphaDac("Alínea", 1);
        private readonly AlphaDac _abreviatura = new AlphaDac("Abreviatura", 35);
        private readonly AlphaDac _descricao = new AlphaDac("Descricao", 255);

        public RegistroB(IDdsStore ddsStore) : base("B")
        {
            AddFields();
            _ddsStore = ddsStore;
        }

        /// <summary>
        /// The order of these calls sets the order of the fields in each line.
        /// </summary>
        private void AddFields()
        {
            AddField(_codigo);
            AddField(_tipo);
            AddField(_numero);
            AddField(_ano);
            AddField(_artigo);
            AddField(_inciso);
            AddField(_paragrafo);
            AddField(_alinea);
            AddField(_abreviatura);
            AddField(_descricao);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var movimentos = _ddsStore.Movimentos;
            // The whole base legal table is read once per call and then searched in memory for
            // each movement.
            var baseLegal = DBTaxOne.GetAll<DdsRegistroBaseLegal>();

            // QuantidadeRegistrosB is reset so it counts only this run, while QuantidadeRegistros
            // is not reset here.
            _ddsStore.QuantidadeRegistrosB = 0;
            var codigosGravados = new HashSet<short>();

            foreach (var movimento in movimentos)
            {
                var itemCodigo = baseLegal.FirstOrDefault(c => c.Codigo == movimento.CodigoAuxiliar.To<short>());

                // A line is written only when the code matches a table row, CodigoAuxiliar is not
                // empty and HashSet.Add returns true for a code not yet seen. Movements with codes
                // 9, 9 and 3 give two lines, 9 then 3, and QuantidadeRegistrosB ends at 2.
                if (itemCodigo != null && (!movimento.CodigoAuxiliar.IsNullOrEmpty()) && codigosGravados.Add(movimento.CodigoAuxiliar.To<short>()))
                {
                    _codigo.Value = itemCodigo.Codigo;
                    _tipo.Value = itemCodigo.Tipo;
                    // Numero is padded on the right with spaces to five characters, so 116 becomes
                    // "116  ".
                    _numero.Value = itemCodigo.Numero.To<string>().PadRight(5, ' ');
                    _ano.Value = itemCodigo.Ano;
                    _artigo.Value = itemCodigo.Artigo;
                    _inciso.Value = itemCodigo.Inciso;
                    _paragrafo.Value = itemCodigo.Paragrafo;
                    _alinea.Value = itemCodigo.Alinea;
                    _abreviatura.Value = itemCodigo.Abreviatura;
                    _descricao.Value = ReplaceCaracteresInvalidos(itemCodigo.Descricao);

                    _ddsStore.QuantidadeRegistros++;
                    _ddsStore.QuantidadeRegistrosB++;

                    AppendLine(stringBuilder);
                }
            }
        }

        /// <summary>
        /// Deletes commas, single and double quotes, hash signs and semicolons, so "a,b;c" becomes
        /// "abc".
        /// </summary>
        private string ReplaceCaracteresInvalidos(string descricao)
        {
            return descricao.Replace(",", string.Empty)
                            .Replace("'", string.Empty)
                            .Replace("\"", string.Empty)
                            .Replace("#", string.Empty)
                            .Replace(";", string.Empty);
        }
    }
}
