/*
 * Writes one output line per item of
 * IN86Apuracao.Arquivos_4_10_1_ComplementaresRegistrosSaidasMercadoriasServicos. The class is both
 * the FileHelpers record layout and the writer. Escrever copies each item into this same
 * instance's properties, then passes the instance and the file name to the inherited
 * EscreverLinha. DelimitedRecord("") joins the converted fields with an empty delimiter, so each
 * field's converter alone decides how its text looks and where it ends.
 */
using System;
using FileHelpers;
using GaldeZa.DI.IN86.Dominio;

namespace GaldeZa.DI.IN86.Arquivo.Individual.Registros.Registros_4_10_ArquivosComplementaresPisCofins
{
    [DelimitedRecord("")]
    public class RArquivo_4_10_1_ComplementarRegistroSaidaMercadoriasServicos : ArquivoIN86<RArquivo_4_10_1_ComplementarRegistroSaidaMercadoriasServicos>
    {
        /// <summary>
        /// FieldHidden keeps the data source out of the record layout, so it is never written as a
        /// column.
        /// </summary>
        [FieldHidden]
        private readonly IN86Apuracao _iN86Apuracao;
        /// <summary>
        /// Leaves _iN86Apuracao null. Escrever on an instance built this way throws
        /// NullReferenceException at the foreach.
        /// </summary>
        public RArquivo_4_10_1_ComplementarRegistroSaidaMercadoriasServicos()
        {

        }

        public RArquivo_4_10_1_ComplementarRegistroSaidaMercadoriasServicos(IN86Apuracao iN86Apuracao)
        {
            _iN86Apuracao = iN86Apuracao;
        }

        /// <summary>
        /// The numbers after a converter type are passed to that converter's constructor. Column
        /// order follows the order the properties are declared, so moving a property moves its
        /// column in every line.
        /// </summary>
        [FieldConverter(typeof(StringConverter), 2)]
        public string ModeloDocumento { get; set; }

        [FieldConverter(typeof(StringConverter), 5)]
        public string SerieSubserie { get; set; }

        [FieldConverter(typeof(IntConverter), 9)]
        public int NumeroDocumento { get; set; }

        [FieldConverter(typeof(DateTimeConverter))]
        public DateTime DataEmissaoDocumento { get; set; }

        [FieldConverter(typeof(IntConverter), 3)]
        public int NumeroItem { get; set; }

        [FieldConverter(typeof(StringConverter), 2)]
        public string CstPisPasep { get; set; }

        [FieldConverter(typeof(DecimalConverter), 8, 4)]
        public decimal AliquotaPisPasep { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 3)]
        public decimal BaseCalculoPisPasep { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorPisPasep { get; set; }

        [FieldConverter(typeof(StringConverter), 2)]
        public string CstCofins { get; set; }

        [FieldConverter(typeof(DecimalConverter), 8, 4)]
        public decimal AliquotaCofins { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 3)]
        public decimal BaseCalculoCofins { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorCofins { get; set; }

        [FieldConverter(typeof(DateTimeConverter))]
        public DateTime DataApropriacao { get; set; }

        public override void Escrever(string nomeArquivo)
        {
            // An empty collection writes no lines. A null collection throws NullReferenceException
            // here.
            foreach (var x in _iN86Apuracao.Arquivos_4_10_1_ComplementaresRegistrosSaidasMercadoriasServicos)
            {
                // All fourteen properties are overwritten on every pass, so no value leaks from
                // the previous item. A property added to the layout needs a matching assignment
                // here, or it repeats the last value it was given.
                ModeloDocumento = x.ModeloDocumento;
                SerieSubserie = x.SerieSubserie;
                NumeroDocumento = x.NumeroDocumento;
                DataEmissaoDocumento = x.DataEmissaoDocumento;
                NumeroItem = x.NumeroItem;
                CstPisPasep = x.CstPisPasep;
                AliquotaPisPasep = x.AliquotaPisPasep;
                BaseCalculoPisPasep = x.BaseCalculoPisPasep;
                ValorPisPasep = x.ValorPisPasep;
                CstCofins = x.CstCofins;
                AliquotaCofins = x.AliquotaCofins;
                BaseCalculoCofins = x.BaseCalculoCofins;
                ValorCofins = x.ValorCofins;
                DataApropriacao = x.DataApropriacao;

                // Called once per item with the same instance, which still holds the last item's
                // values after the loop.
                EscreverLinha(nomeArquivo, this);
            }
        }
    }
}
