/*
 * Writes one C860 line per group of outgoing model "59" movements of the establishment given by
 * the parent, grouped by equipment serial number, document date and model. The lowest and highest
 * Serial in each group form its document range. After each line it passes that group's movements
 * to every child record.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
    public class RegistroC860 : Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly Alpha _modelo = new Alpha("COD_MOD", 2);
        private readonly Alpha _NumeroSat = new Alpha("NR_SAT", 9);
        private readonly NumericoData _DtDoc = new NumericoData("DT_DOC", true);
        private readonly Numerico _DocIni = new Numerico("DOC_INI", 1, true, false, 0);
        private readonly Numerico _DocFin = new Numerico("DOC_FIM", 1, true, false, 0);

        public RegistroC860(IContribStore storeContrib) : base("C860")
        {
            _storeContrib = storeContrib;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_modelo);
            AddField(_NumeroSat);
            AddField(_DtDoc);
            AddField(_DocIni);
            AddField(_DocFin);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The establishment comes from the key passed down by the parent record.
            var estabelecimento = chaveRegistroSuperior.PrimeiroEstabelecimento();
            
            var movimentos = _storeContrib.Movimentos.SomenteEstabelecimento(estabelecimento)
                 .SomenteSaidas()
                 .SomenteModelos(new[] { "59" });
            
            // Example: serials 120, 121 and 125 on one equipment, date and model form one group,
            // giving DOC_INI 120 and DOC_FIM 125.
            var gruposMovimentos = movimentos.GroupBy(c => new { c.NumeroSerieEquipamento, c.DocLanc, c.Model });

            foreach (var movimentosAgrupados in gruposMovimentos)
            {
                _modelo.Value = movimentosAgrupados.Key.Model;
                _NumeroSat.Value = movimentosAgrupados.Key.NumeroSerieEquipamento;
                _DtDoc.Value = movimentosAgrupados.Key.DocLanc;
                _DocIni.Value = movimentosAgrupados.Min(c => c.Serial);
                _DocFin.Value = movimentosAgrupados.Max(c => c.Serial);

                // Built once per group, so every child receives the same list as its movement key.
                var movimento = movimentosAgrupados.ToList();

                AppendLine(stringBuilder);
                // Children such as C870 read this list as their movements, so each of their lines
                // falls under this C860 line.
                foreach (var registro in Registros)
                {
                    registro.Append(stringBuilder, movimento);
                }
            }
        }
    }
}
