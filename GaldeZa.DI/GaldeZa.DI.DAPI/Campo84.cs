/*
 * Writes one line for code 08400. The line carries the total ValorIcmsSt of outgoing movements
 * that SomenteSaidasInterestaduais keeps, with the entity's IE and the period dates. It selects
 * the same movements as code 08300 but sums the tax value rather than the base. Fields are
 * registered once in the constructor, and each Append overwrites them from the IDapiStore before
 * the inherited AppendLine writes them.
 */
using GaldeZa.DI.DAPI.Settings;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;
using System.Linq;

namespace GaldeZa.DI.DAPI
{
    public class Campo84 : RegistroDapi, IRegistroMovimentoGia
    {
        private readonly IDapiStore _dapiStore;

        private readonly AlphaDapiZerosAEsquerda _inscricaoEstadual = new AlphaDapiZerosAEsquerda("InscricaoEstadual", 13);

        private readonly NumericoDataGiaSp _anoMesDia = new NumericoDataGiaSp("AnoMesDiaReferencia", true, 8);

        private readonly NumericoDia _diaInical = new NumericoDia("DiaInicialReferencia");

        private readonly NumericoCodigoIdentificacaoGiaSp _registro = new NumericoCodigoIdentificacaoGiaSp("registro", 5);

        private readonly NumericoGiaSp _baseSt = new NumericoGiaSp("baseSt", 15, true, true, 2);


        public Campo84(IDapiStore dapiStore)
            : base("10")
        {
            _dapiStore = dapiStore;
            AddFields();

        }

        /// <summary>
        /// Fields are added in a fixed order that the base class retains.
        /// </summary>
        private void AddFields()
        {
            AddField(_inscricaoEstadual);
            AddField(_anoMesDia);
            AddField(_diaInical);
            AddField(_registro);
            AddField(_baseSt);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // This selection matches code 08300, so the base and the tax reported for interstate
            // outgoing movements come from the same movements.
            var movimentos = _dapiStore.ObterMovimentosSaidas().SomenteSaidasInterestaduais().ToList();
            var ent = _dapiStore.Entidade;
            _inscricaoEstadual.Value = ent.IE.NoSimbols();
            _anoMesDia.Value = _dapiStore.DataFinal;
            _diaInical.Value = _dapiStore.DataInicio;
            _registro.Value = "08400";
            // ST tax amounts are added up: 20.00 plus 7.25 gives 27.25, and no movements give
            // zero.
            _baseSt.Value = movimentos.Sum(c => c.ValorIcmsSt);
            AppendLine(stringBuilder);

        }
    }
}
