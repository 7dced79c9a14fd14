/*
 * Writes one record 30 line per movement it receives, taking the movement's participant as the
 * taker. AddFields sets the column order. Append sets every field for each movement and then calls
 * AppendLine. Some fields are fixed values, and others are worked out from the movement's ISS
 * amounts, as the steps below show. A null list writes nothing, and a movement without a
 * participant gets an empty Participante.
 */
using System.Collections.Generic;
using GaldeZa.DI.DES.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DES.DesRioJaneiroRj.Registros
{
    /// <summary>Registro 30 da DES do Rio de Janeiro: o detalhe exclusivo dos cupons, um por movimento recebido.</summary>
    public partial class RegistroTipo30
    {
        private readonly NumericoDes _tipoDoRps = new NumericoDes("TipoDoRps", 1, true, true, 0);
        private readonly AlphaDes _serieDoRPS = new AlphaDes("SerieDoRPS", 5);
        private readonly NumericoDes _numerodoRPS = new NumericoDes("NumerodoRPS", 15, true, true, 0);
        private readonly NumericoDataAnoMesDia _datadeEmissaodoRPS = new NumericoDataAnoMesDia("DatadeEmissaodoRPS");
        private readonly NumericoDes _statusdoRPS = new NumericoDes("statusdoRPS", 1, true, true, 0);
        private readonly AlphaDes _tipoCpfOuCnpj = new AlphaDes("TipoCpfOuCnpj", 1);
        private readonly AlphaDes _cpfOuCnpj = new AlphaDes("CpfOuCnpj", 14);
        private readonly NumericoDes _opcaoPeloSimples = new NumericoDes("OpcaoPeloSimples", 1, true, true, 0);
        private readonly NumericoDes _aliquota = new NumericoDes("Aliquota", 5, true, true, 2);
        private readonly NumericoDes _valordosServicos = new NumericoDes("ValordosServicos", 15, true, true, 2);
        private readonly NumericoDes _valordasDeducoes = new NumericoDes("ValordasDeducoes", 15, true, true, 2);
        private readonly NumericoDes _valordoISS = new NumericoDes("ValordoISS", 15, true, true, 2);
        private readonly NumericoDes _iSSRetido = new NumericoDes("ISSRetido", 1, true, true, 0);
        private readonly NumericoDataAnoMesDia _datadeCompetencia = new NumericoDataAnoMesDia("DatadeCompetencia");
        private readonly AlphaDes _discriminacaodosServicos = new AlphaDes("DiscriminacaodosServicos", 4000);

        private void AddFields()
        {
            AddField(_tipoDoRps);
            AddField(_serieDoRPS);
            AddField(_numerodoRPS);
            AddField(_datadeEmissaodoRPS);
            AddField(_statusdoRPS);
            AddField(_tipoCpfOuCnpj);
            AddField(_cpfOuCnpj);
            AddField(_opcaoPeloSimples);
            AddField(_aliquota);
            AddField(_valordosServicos);
            AddField(_valordasDeducoes);
            AddField(_valordoISS);
            AddField(_iSSRetido);
            AddField(_datadeCompetencia);
            AddField(_discriminacaodosServicos);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            foreach (var mov in movimentos ?? new List<Movimento>())
            {
                var tomador = mov.Participante ?? new Participante();
                // The RPS type and, further down, the Simples option are always written as 0.
                _tipoDoRps.Value = 0M;
                _serieDoRPS.Value = mov.SeriesStr;
                _numerodoRPS.Value = mov.Serial;
                _datadeEmissaodoRPS.Value = mov.DocLanc;
                // The status is 2 for a cancelled movement and 1 otherwise.
                _statusdoRPS.Value = mov.IsCancelado ? 2 : 1;
                // The type is 1 for CPF when the CNPJ is empty and 2 otherwise. This field is an
                // AlphaDes, so the number goes out through a text field.
                _tipoCpfOuCnpj.Value = string.IsNullOrEmpty(tomador.Cnpj) ? 1 : 2;
                _cpfOuCnpj.Value = string.IsNullOrEmpty(tomador.Cnpj) ? tomador.Cpf.SomenteNumeros() : tomador.Cnpj.SomenteNumeros();
                _opcaoPeloSimples.Value = 0;
                _aliquota.Value = mov.AliqIssValor;
                _valordosServicos.Value = mov.ValorMercadoria;
                // The deductions are the value less the ISS base, but only when the base is above
                // zero. For example, a value of 1000 with a base of 800 gives 200, and a base of 0
                // gives 0.
                _valordasDeducoes.Value = mov.ValorBaseIss > 0 ? mov.ValorMercadoria - mov.ValorBaseIss : 0M;
                _valordoISS.Value = mov.ValorIss;
                // The flag is 1 whenever any retained ISS is above zero, and 0 otherwise.
                _iSSRetido.Value = mov.ValorIssRetido > 0 ? 1 : 0;
                // The competence date is the same DocLanc date used for the issue date.
                _datadeCompetencia.Value = mov.DocLanc;
                _discriminacaodosServicos.Value = mov.Descricao.NoAccents();
                AppendLine(stringBuilder);
            }
        }
    }
}
