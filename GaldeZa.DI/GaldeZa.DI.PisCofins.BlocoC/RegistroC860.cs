/*
 * Writes C860 lines for outgoing model "59" movements of one establishment, one line per group
 * that shares equipment serial, DocLanc and Model. The establishment overload stores the
 * establishment and then runs the main Append. That Append filters the store's movements, fills
 * the shared field objects for each group and writes its line, then hands the group's movements to
 * every child record in list order.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Extentions;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.XmlNFe.Utils;
using GaldeZa.Tipos;

namespace GaldeZa.DI.PisCofins.BlocoC
{
    public class RegistroC860 : Registro, IRegistroEstabelecimento
    {
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// Set only by the establishment overload and kept between calls, so a direct call to the
        /// params overload filters by whichever establishment was stored last.
        /// </summary>
        private Estabelecimento _estabelecimento;
        private readonly List<IRegistroMovimentoFilho> _registrosMovimentos;

        public RegistroC860(IContribStore storeContrib, List<IRegistroMovimentoFilho> registrosFilhos) : base("C860")
        {
            _storeContrib = storeContrib;
            _registrosMovimentos = registrosFilhos;

            // Children are registered with the base and also kept in _registrosMovimentos, so
            // Append can feed each one the current group.
            registrosFilhos.ForEach(c => { AddRecord(c); });

            AddFields();
        }

        private readonly Alpha _modelo = new Alpha("COD_MOD", 2);
        private readonly Alpha _NumeroSat = new Alpha("NR_SAT", 9);
        private readonly NumericoData _DtDoc = new NumericoData("DT_DOC", isMandatory: true);
        private readonly Numerico _DocIni = new Numerico("DOC_INI", 1, scale: 0, isMandatory: true);
        private readonly Numerico _DocFin = new Numerico("DOC_FIM", 1, scale: 0, isMandatory: true);

        private void AddFields()
        {
            AddField(_modelo);
            AddField(_NumeroSat);
            AddField(_DtDoc);
            AddField(_DocIni);
            AddField(_DocFin);
        }

        public override void Append(IStringBuilder stringBuilder, params dynamic[] chaveRegistroSuperior)
        {
            var movimentos = _storeContrib.Movimentos.SomenteEstabelecimento(_estabelecimento).SomenteSaidas().SomenteModelos(new string[] { "59" }).ToList();

            // The field objects are shared across iterations; each group overwrites all five
            // before its line is written.
            foreach (var nota in movimentos.GroupBy(c => new { c.NumeroSerieEquipamento, c.DocLanc, c.Model }))
            {
                _modelo.Value = nota.Key.Model;
                _NumeroSat.Value = nota.Key.NumeroSerieEquipamento;
                _DtDoc.Value = nota.Key.DocLanc;
                // DOC_INI and DOC_FIM give the range of serials in the group: serials 10, 12 and
                // 11 give DOC_INI 10 and DOC_FIM 12.
                _DocIni.Value = nota.Min(c => c.Serial);
                _DocFin.Value = nota.Max(c => c.Serial);

                var lstMovimento = nota.ToList();

                // The line is written before the children run, so each group's child lines follow
                // it.
                AppendLine(stringBuilder);

                foreach (var movimento in _registrosMovimentos)
                {
                    movimento.Append(stringBuilder, lstMovimento);
                }
            }
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;

            Append(stringBuilder);
        }
    }
}
