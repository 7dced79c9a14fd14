/*
 * Declares the layout of an "L" record with a table code, a machine number, a date, a Z counter,
 * initial and final COO numbers, an ISS base, a rate and a taxation text. The fields go onto the
 * line in that order, after the record code. The child movement records given to the constructor
 * are kept in Registros.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using TaxOne.Tipos;

namespace GaldeZa.DI.DMS
{
    public class RegistroL3 : RegistroDms, IRegistroMovimentoGia
    {
        private readonly IStoreDms _storeDms;
        private readonly List<IRegistroMovimentoGia> _registroMovimentoGias;
        /// <summary>
        /// Numeric field two digits wide.
        /// </summary>
        private readonly NumericoGiaSp _codTabela = new NumericoGiaSp("Codigo", 2, true, true);
        /// <summary>
        /// The machine number, Z counter and both COO numbers are 14-digit numeric fields.
        /// </summary>
        private readonly NumericoGiaSp _numMaq = new NumericoGiaSp("numMaq", 14, true, true);
        /// <summary>
        /// Date written with the "ddMMyyyy" format, eight characters.
        /// </summary>
        private readonly NumericoDataDmaBa _dataReducaoZ = new NumericoDataDmaBa("data", true, "ddMMyyyy");
        private readonly NumericoGiaSp _numeroContadorZ = new NumericoGiaSp("numContadorZ", 14, true, true);
        private readonly NumericoGiaSp _inicialCoo = new NumericoGiaSp("Inicial", 14, true, true);
        private readonly NumericoGiaSp _finalCoo = new NumericoGiaSp("Final", 14, true, true);
        /// <summary>
        /// The only field built with a fifth argument, 2, on top of the 15-digit width.
        /// </summary>
        private readonly NumericoGiaSp _baseIss = new NumericoGiaSp("Base", 15, true, true, 2);
        /// <summary>
        /// Numeric field four digits wide.
        /// </summary>
        private readonly NumericoGiaSp _aliquota = new NumericoGiaSp("Aliq", 4, true, true);
        /// <summary>
        /// Text field up to 255 characters.
        /// </summary>
        private readonly AlphaGiaSp _tributacao = new AlphaGiaSp("Tributacao", 255);

        public RegistroL3(IStoreDms storeDms,
            List<IRegistroMovimentoGia> registroMovimentoGias)
            : base("L")
        {
            _storeDms = storeDms;
            _registroMovimentoGias = registroMovimentoGias;

            AddFields();

            // Children are added after the fields, so Campos is complete before any child is
            // linked.
            AddRecords(registroMovimentoGias.Cast<IRegistroGia>().ToList());
        }

        /// <summary>
        /// The order of these calls sets the column order of the line.
        /// </summary>
        private void AddFields()
        {
            AddField(_codTabela);
            AddField(_numMaq);
            AddField(_dataReducaoZ);
            AddField(_numeroContadorZ);
            AddField(_inicialCoo);
            AddField(_finalCoo);
            AddField(_baseIss);
            AddField(_aliquota);
            AddField(_tributacao);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            throw new System.NotImplementedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            throw new System.NotImplementedException();
        }
    }
}
