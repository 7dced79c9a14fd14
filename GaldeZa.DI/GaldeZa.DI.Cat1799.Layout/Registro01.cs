using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using TaxOne.Tipos;

namespace GaldeZa.DI.Cat1799.Layout
{
    /// <summary>
    /// Registro 01 do arquivo da Portaria CAT 17/99: a identificação do estabelecimento (CNPJ, inscrição estadual, nome) e o período do arquivo.
    /// Escrito dos seus chamadores e dos registros 04 a 06 ao lado (campos posicionais das GIA); os tamanhos devem ser conferidos com o leiaute publicado.
    /// </summary>
    public class Registro01 : Registro
    {
        private readonly ICat1799Store _storeCat1799;
        private readonly NumericoGiaSp _cnpj = new NumericoGiaSp("Cnpj", 14);
        private readonly AlphaGiaSp _inscricaoEstadual = new AlphaGiaSp("InscricaoEstadual", 14);
        private readonly AlphaGiaSp _nome = new AlphaGiaSp("Nome", 35);
        private readonly NumericoDataGiaSp _dataInicial = new NumericoDataGiaSp("DataInicial");
        private readonly NumericoDataGiaSp _dataFinal = new NumericoDataGiaSp("DataFinal");

        public Registro01(ICat1799Store storeCat1799) : base("01")
        {
            _storeCat1799 = storeCat1799;

            AddField(_cnpj);
            AddField(_inscricaoEstadual);
            AddField(_nome);
            AddField(_dataInicial);
            AddField(_dataFinal);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            _cnpj.Value = _storeCat1799.Estabelecimento.Cnpj.OnlyNumbers();
            _inscricaoEstadual.Value = _storeCat1799.Estabelecimento.IE.OnlyNumbers();
            _nome.Value = _storeCat1799.Estabelecimento.Nome;
            _dataInicial.Value = _storeCat1799.DataInicio;
            _dataFinal.Value = _storeCat1799.DataFinal;

            AppendLine(stringBuilder);
        }
    }
}
