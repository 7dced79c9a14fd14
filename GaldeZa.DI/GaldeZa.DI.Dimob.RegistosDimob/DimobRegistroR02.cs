/*
 * Builds fixed-width movement lines from the store's rental entries, one line per distinct lease,
 * and hands each line to the base record to write. The constructor keeps the store and registers
 * every field object once. Append then reuses those same field objects for every group: it
 * overwrites their values and calls base.AppendLine, so the fields act as a shared buffer holding
 * only the current group's data. Entries are grouped by twelve identifying properties. Descriptive
 * fields come from the group key, the tenant name is the group's minimum, and the thirty-six
 * monthly amounts are sums over the group filtered by posting month.
 */
using System.Linq;
using GaldeZa.DI.Dimob.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Entidades;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Dimob.RegistosDimob
{
    /// <summary>
    /// Field objects are instance state shared across all groups written by one Append call, so one
    /// instance should not be used by two Append calls at the same time.
    /// </summary>
    public class DimobRegistroR02 : RegistroDimob, IRegistrosMovimentoDimob
    {
        #region Construtor

        /// <summary>
        /// Source of both the declaring entity and the rental entries, read only inside Append; it
        /// is set once in the constructor.
        /// </summary>
        IDimobStore dimobStore;

        /// <summary>
        /// The "R02" string goes to the base record; its meaning there is defined by RegistroDimob.
        /// </summary>
        public DimobRegistroR02(IDimobStore cadastroDaEmpresa) : base("R02")
        {
            this.dimobStore = cadastroDaEmpresa;

            // Runs after the field initializers, which C# executes before the constructor body, so
            // every field passed to AddField is already a non-null instance.
            AdicionarCampos();
        }

        #endregion
        #region Campos

        /// <summary>
        /// The widths of the fields registered here add up to 794 characters: 185 for the
        /// identification fields, 504 for the thirty-six monthly amounts at 14 each, and 105 for
        /// the property and reserved fields.
        /// </summary>
        private readonly AlfaDimob _cnpjDeclarante = new AlfaDimob("CNPJ", 14);
        private readonly NumericoDimob _anoCalendario = new NumericoDimob("Ano_Calendario", 4);
        private readonly NumericoDimob _sequencialDaLocacao = new NumericoDimob("Sequencial_Da_Locacao", 5);
        private readonly AlfaDimob _cpfCnpjLocador = new AlfaDimob("CPF_CNPJ_Do_Locador", 14);
        private readonly AlfaDimob _nomeEmpresarialLocador = new AlfaDimob("Nome_Empresarial_Do_Locador", 60);
        private readonly AlfaDimob _cpfCnpjLocatario = new AlfaDimob("CPF_CNPJ_Do_Locatario", 14);
        private readonly AlfaDimob _nomeLocatario = new AlfaDimob("Nome_Empresarial_Do_Locatario", 60);
        /// <summary>
        /// Alphanumeric, not numeric, with a width of 6; the contract number is copied from the
        /// group key as is.
        /// </summary>
        private readonly AlfaDimob _numeroDoContrato = new AlfaDimob("Numero_Do_Contrato", 6);
        private readonly DataHoraDimob _dataDoContrato = new DataHoraDimob("Data", true, 8);
        /// <summary>
        /// Each monthly amount takes 14 positions with scale 2. The series runs rent, commission,
        /// tax for January, then for February, and so on through December.
        /// </summary>
        private readonly NumericoDimob _valorDoAluguelDoMesDeJaneiro = new NumericoDimob("Valor_Do_Aluguel_Do_Mes_De_Janeiro", 14, scale: 2);
        private readonly NumericoDimob _valorDaComissaoDoMesDeJaneiro = new NumericoDimob("Valor_Da_Comissao_Do_Mes_De_Janeiro", 14, scale: 2);
        private readonly NumericoDimob _valorDoImpostoDoMesDeJaneiro = new NumericoDimob("Valor_Do_Imposto_Do_Mes_De_Janeiro", 14, scale: 2);
        private readonly NumericoDimob _valorDoAluguelDoMesDeFevereiro = new NumericoDimob("Valor_Do_Aluguel_Do_Mes_De_Fevereiro", 14, scale: 2);
        private readonly NumericoDimob _valorDaComissaoDoMesDeFevereiro = new NumericoDimob("Valor_Da_Comissao_Do_Mes_De_Fevereiro", 14, scale: 2);
        private readonly NumericoDimob _valorDoImpostoDoMesDeFevereiro = new NumericoDimob("Valor_Do_Imposto_Do_Mes_De_Fevereiro", 14, scale: 2);
        private readonly NumericoDimob _valorDoAluguelDoMesDeMarco = new NumericoDimob("Valor_Do_Aluguel_Do_Mes_De_Marco", 14, scale: 2);
        private readonly NumericoDimob _valorDaComissaoDoMesDeMarco = new NumericoDimob("Valor_Da_Comissao_Do_Mes_De_Marco", 14, scale: 2);
        private readonly NumericoDimob _valorDoImpostoDoMesDeMarco = new NumericoDimob("Valor_Do_Imposto_Do_Mes_De_Marco", 14, scale: 2);
        private readonly NumericoDimob _valorDoAluguelDoMesDeAbril = new NumericoDimob("Valor_Do_Aluguel_Do_Mes_De_Abril", 14, scale: 2);
        private readonly NumericoDimob _valorDaComissaoDoMesDeAbril = new NumericoDimob("Valor_Da_Comissao_Do_Mes_De_Abril", 14, scale: 2);
        private readonly NumericoDimob _valorDoImpostoDoMesDeAbril = new NumericoDimob("Valor_Do_Imposto_Do_Mes_De_Abril", 14, scale: 2);
        private readonly NumericoDimob _valorDoAluguelDoMesDeMaio = new NumericoDimob("Valor_Do_Aluguel_Do_Mes_De_Maio", 14, scale: 2);
        private readonly NumericoDimob _valorDaComissaoDoMesDeMaio = new NumericoDimob("Valor_Da_Comissao_Do_Mes_De_Maio", 14, scale: 2);
        private readonly NumericoDimob _valorDoImpostoDoMesDeMaio = new NumericoDimob("Valor_Do_Imposto_Do_Mes_De_Maio", 14, scale: 2);
        private readonly NumericoDimob _valorDoAluguelDoMesDeJunho = new NumericoDimob("Valor_Do_Aluguel_Do_Mes_De_Junho", 14, scale: 2);
        private readonly NumericoDimob _valorDaComissaoDoMesDeJunho = new NumericoDimob("Valor_Da_Comissao_Do_Mes_De_Junho", 14, scale: 2);
        private readonly NumericoDimob _valorDoImpostoDoMesDeJunho = new NumericoDimob("Valor_Do_Imposto_Do_Mes_De_Junho", 14, scale: 2);
        private readonly NumericoDimob _valorDoAluguelDoMesDeJulho = new NumericoDimob("Valor_Do_Aluguel_Do_Mes_De_Julho", 14, scale: 2);
        private readonly NumericoDimob _valorDaComissaoDoMesDeJulho = new NumericoDimob("Valor_Da_Comissao_Do_Mes_De_Julho", 14, scale: 2);
        private readonly NumericoDimob _valorDoImpostoDoMesDeJulho = new NumericoDimob("Valor_Do_Imposto_Do_Mes_De_Julho", 14, scale: 2);
        private readonly NumericoDimob _valorDoAluguelDoMesDeAgosto = new NumericoDimob("Valor_Do_Aluguel_Do_Mes_De_Agosto", 14, scale: 2);
        private readonly NumericoDimob _valorDaComissaoDoMesDeAgosto = new NumericoDimob("Valor_Da_Comissao_Do_Mes_De_Agosto", 14, scale: 2);
        private readonly NumericoDimob _valorDoImpostoDoMesDeAgosto = new NumericoDimob("Valor_Do_Imposto_Do_Mes_De_Agosto", 14, scale: 2);
        private readonly NumericoDimob _valorDoAluguelDoMesDeSetembro = new NumericoDimob("Valor_Do_Aluguel_Do_Mes_De_Setembro", 14, scale: 2);
        private readonly NumericoDimob _valorDaComissaoDoMesDeSetembro = new NumericoDimob("Valor_Da_Comissao_Do_Mes_De_Setembro", 14, scale: 2);
        private readonly NumericoDimob _valorDoImpostoDoMesDeSetembro = new NumericoDimob("Valor_Do_Imposto_Do_Mes_De_Setembro", 14, scale: 2);
        private readonly NumericoDimob _valorDoAluguelDoMesDeOutubro = new NumericoDimob("Valor_Do_Aluguel_Do_Mes_De_Outubro", 14, scale: 2);
        private readonly NumericoDimob _valorDaComissaoDoMesDeOutubro = new NumericoDimob("Valor_Da_Comissao_Do_Mes_De_Outubro", 14, scale: 2);
        private readonly NumericoDimob _valorDoImpostoDoMesDeOutubro = new NumericoDimob("Valor_Do_Imposto_Do_Mes_De_Outubro", 14, scale: 2);
        private readonly NumericoDimob _valorDoAluguelDoMesDeNovembro = new NumericoDimob("Valor_Do_Aluguel_Do_Mes_De_Novembro", 14, scale: 2);
        private readonly NumericoDimob _valorDaComissaoDoMesDeNovembro = new NumericoDimob("Valor_Da_Comissao_Do_Mes_De_Novembro", 14, scale: 2);
        private readonly NumericoDimob _valorDoImpostoDoMesDeNovembro = new NumericoDimob("Valor_Do_Imposto_Do_Mes_De_Novembro", 14, scale: 2);
        private readonly NumericoDimob _valorDoAluguelDoMesDeDezembro = new NumericoDimob("Valor_Do_Aluguel_Do_Mes_De_Dezembro", 14, scale: 2);
        private readonly NumericoDimob _valorDaComissaoDoMesDeDezembro = new NumericoDimob("Valor_Da_Comissao_Do_Mes_De_Dezembro", 14, scale: 2);
        private readonly NumericoDimob _valorDoImpostoDoMesDeDezembro = new NumericoDimob("Valor_Do_Imposto_Do_Mes_De_Dezembro", 14, scale: 2);
        /// <summary>
        /// The property fields follow the twelve months and take their values from the group key;
        /// the field type and widths here decide how those values are laid out.
        /// </summary>
        private readonly AlfaDimob _tipoImovel = new AlfaDimob("Tipo_Do_Imovel", 1);
        private readonly AlfaDimob _enderecoImovel = new AlfaDimob("Endereco_Do_Imovel", 60);
        private readonly NumericoDimob _cep = new NumericoDimob("CEP", 8);
        private readonly NumericoDimob _codigoDoMunicipio = new NumericoDimob("Codigo_Do_Municipio", 4);
        /// <summary>
        /// Nothing in Append assigns a value to either Reservado field, so both keep whatever value
        /// their constructors give them on every line.
        /// </summary>
        private readonly AlfaDimob _reservado = new AlfaDimob("Reservado", 20);
        private readonly AlfaDimob _uf = new AlfaDimob("UF", 2);
        private readonly AlfaDimob _reservado2 = new AlfaDimob("Reservado", 10);
        #endregion

        #region Métodos

        /// <summary>
        /// Registers every declared field exactly once, in a fixed sequence. Moving, adding or
        /// removing a call changes the sequence of fields the base record holds, and so the layout
        /// of each line.
        /// </summary>
        private void AdicionarCampos()
        {
            // Registration order is declarant, year, sequence, lessor, tenant, contract, then the
            // monthly block, then the property and reserved fields, and it does not match the
            // assignment order inside Append.
            this.AddField(_cnpjDeclarante);
            this.AddField(_anoCalendario);
            this.AddField(_sequencialDaLocacao);
            this.AddField(_cpfCnpjLocador);
            this.AddField(_nomeEmpresarialLocador);
            this.AddField(_cpfCnpjLocatario);
            this.AddField(_nomeLocatario);
            this.AddField(_numeroDoContrato);
            this.AddField(_dataDoContrato);
            // Months are registered January to December, with rent, commission and tax in that
            // order within each month.
            this.AddField(_valorDoAluguelDoMesDeJaneiro);
            this.AddField(_valorDaComissaoDoMesDeJaneiro);
            this.AddField(_valorDoImpostoDoMesDeJaneiro);
            this.AddField(_valorDoAluguelDoMesDeFevereiro);
            this.AddField(_valorDaComissaoDoMesDeFevereiro);
            this.AddField(_valorDoImpostoDoMesDeFevereiro);
            this.AddField(_valorDoAluguelDoMesDeMarco);
            this.AddField(_valorDaComissaoDoMesDeMarco);
            this.AddField(_valorDoImpostoDoMesDeMarco);
            this.AddField(_valorDoAluguelDoMesDeAbril);
            this.AddField(_valorDaComissaoDoMesDeAbril);
            this.AddField(_valorDoImpostoDoMesDeAbril);
            this.AddField(_valorDoAluguelDoMesDeMaio);
            this.AddField(_valorDaComissaoDoMesDeMaio);
            this.AddField(_valorDoImpostoDoMesDeMaio);
            this.AddField(_valorDoAluguelDoMesDeJunho);
            this.AddField(_valorDaComissaoDoMesDeJunho);
            this.AddField(_valorDoImpostoDoMesDeJunho);
            this.AddField(_valorDoAluguelDoMesDeJulho);
            this.AddField(_valorDaComissaoDoMesDeJulho);
            this.AddField(_valorDoImpostoDoMesDeJulho);
            this.AddField(_valorDoAluguelDoMesDeAgosto);
            this.AddField(_valorDaComissaoDoMesDeAgosto);
            this.AddField(_valorDoImpostoDoMesDeAgosto);
            this.AddField(_valorDoAluguelDoMesDeSetembro);
            this.AddField(_valorDaComissaoDoMesDeSetembro);
            this.AddField(_valorDoImpostoDoMesDeSetembro);
            this.AddField(_valorDoAluguelDoMesDeOutubro);
            this.AddField(_valorDaComissaoDoMesDeOutubro);
            this.AddField(_valorDoImpostoDoMesDeOutubro);
            this.AddField(_valorDoAluguelDoMesDeNovembro);
            this.AddField(_valorDaComissaoDoMesDeNovembro);
            this.AddField(_valorDoImpostoDoMesDeNovembro);
            this.AddField(_valorDoAluguelDoMesDeDezembro);
            this.AddField(_valorDaComissaoDoMesDeDezembro);
            this.AddField(_valorDoImpostoDoMesDeDezembro);
            // The first Reservado field sits between the municipality code and UF, and the second
            // closes the sequence.
            this.AddField(_tipoImovel);
            this.AddField(_enderecoImovel);
            this.AddField(_cep);
            this.AddField(_codigoDoMunicipio);
            this.AddField(_reservado);
            this.AddField(_uf);
            this.AddField(_reservado2);
        }

        /// <summary>
        /// Writes one line per group and nothing at all when the store has no rental entries. Every
        /// assigned field is overwritten on each pass, so no value carries over from one group to
        /// the next.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            // Read once before the loop; the same declarant CNPJ goes into every line.
            Entidade empresa = dimobStore.Entidade;

            // Anonymous-type keys compare by value, so entries that agree on all twelve properties
            // form one group and one line. The tenant name, posting date and amounts are not in
            // the key and may differ inside a group. For example, entries dated Jan 10 with 1000
            // rent, Jan 25 with 200 and Feb 5 with 1000, sharing every key property, make a single
            // line with January rent 1200, February 1000 and zero in the other months.
            foreach (var locacao in dimobStore.Locacoes.GroupBy(c => new { c.AnoCalendario, c.SequencialDaLocacao, CpfDoLocador = c.CpfCnpjDoLocador, c.NomeEmpresarialDoLocador, c.CpfCnpjDoLocatario, c.NumeroDoContrato, c.DataDoContrato, c.TipoDoImovel, c.EnderecoDoImovel, c.Cep, c.Uf, c.CodigoDoMunicipio }))
            {
                // Reassigned on every group even though its value never changes within the loop.
                _cnpjDeclarante.Value = ExtenssoesDaDimob.RemoverCaracteresDoCpfCnpj(empresa.CNPJ);
                _anoCalendario.Value = locacao.Key.AnoCalendario;
                _sequencialDaLocacao.Value = locacao.Key.SequencialDaLocacao;
                // The key property is named CpfDoLocador but holds the entry's CpfCnpjDoLocador,
                // so it may carry either kind of document number.
                _cpfCnpjLocador.Value = ExtenssoesDaDimob.RemoverCaracteresDoCpfCnpj(locacao.Key.CpfDoLocador);
                _nomeEmpresarialLocador.Value = locacao.Key.NomeEmpresarialDoLocador.RemoverAcentos();
                _cpfCnpjLocatario.Value = ExtenssoesDaDimob.RemoverCaracteresDoCpfCnpj(locacao.Key.CpfCnpjDoLocatario);
                // The tenant name is not part of the key, so a group whose entries carry different
                // tenant names is written with the smallest one under the default string comparer,
                // which skips null values.
                _nomeLocatario.Value = locacao.Min(c => c.NomeEmpresarialDoLocatario).RemoverAcentos();
                _numeroDoContrato.Value = locacao.Key.NumeroDoContrato;
                _dataDoContrato.Value = locacao.Key.DataDoContrato;
                _tipoImovel.Value = locacao.Key.TipoDoImovel;
                _enderecoImovel.Value = locacao.Key.EnderecoDoImovel.RemoverAcentos();
                _cep.Value = locacao.Key.Cep;
                _codigoDoMunicipio.Value = locacao.Key.CodigoDoMunicipio;
                _uf.Value = locacao.Key.Uf;

                // Only the Month of DataDoLancamento is compared with the month number, and its
                // year plays no part in the filter. A month with no matching entries sums to zero,
                // so every monthly field gets a value on each line.
                _valorDoAluguelDoMesDeJaneiro.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Janeiro.NumeroDoMes()).Sum(d => d.ValorDoAluguel);
                _valorDaComissaoDoMesDeJaneiro.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Janeiro.NumeroDoMes()).Sum(d => d.ValorDaComissao);
                _valorDoImpostoDoMesDeJaneiro.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Janeiro.NumeroDoMes()).Sum(d => d.ValorDoImposto);

                // Each month repeats the same three filtered sums over the group, one for rent,
                // one for commission and one for tax.
                _valorDoAluguelDoMesDeFevereiro.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Fevereiro.NumeroDoMes()).Sum(d => d.ValorDoAluguel);
                _valorDaComissaoDoMesDeFevereiro.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Fevereiro.NumeroDoMes()).Sum(d => d.ValorDaComissao);
                _valorDoImpostoDoMesDeFevereiro.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Fevereiro.NumeroDoMes()).Sum(d => d.ValorDoImposto);

                _valorDoAluguelDoMesDeMarco.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Marco.NumeroDoMes()).Sum(d => d.ValorDoAluguel);
                _valorDaComissaoDoMesDeMarco.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Marco.NumeroDoMes()).Sum(d => d.ValorDaComissao);
                _valorDoImpostoDoMesDeMarco.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Marco.NumeroDoMes()).Sum(d => d.ValorDoImposto);

                _valorDoAluguelDoMesDeAbril.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Abril.NumeroDoMes()).Sum(d => d.ValorDoAluguel);
                _valorDaComissaoDoMesDeAbril.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Abril.NumeroDoMes()).Sum(d => d.ValorDaComissao);
                _valorDoImpostoDoMesDeAbril.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Abril.NumeroDoMes()).Sum(d => d.ValorDoImposto);

                _valorDoAluguelDoMesDeMaio.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Maio.NumeroDoMes()).Sum(d => d.ValorDoAluguel);
                _valorDaComissaoDoMesDeMaio.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Maio.NumeroDoMes()).Sum(d => d.ValorDaComissao);
                _valorDoImpostoDoMesDeMaio.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Maio.NumeroDoMes()).Sum(d => d.ValorDoImposto);

                _valorDoAluguelDoMesDeJunho.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Junho.NumeroDoMes()).Sum(d => d.ValorDoAluguel);
                _valorDaComissaoDoMesDeJunho.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Junho.NumeroDoMes()).Sum(d => d.ValorDaComissao);
                _valorDoImpostoDoMesDeJunho.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Junho.NumeroDoMes()).Sum(d => d.ValorDoImposto);

                _valorDoAluguelDoMesDeJulho.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Julho.NumeroDoMes()).Sum(d => d.ValorDoAluguel);
                _valorDaComissaoDoMesDeJulho.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Julho.NumeroDoMes()).Sum(d => d.ValorDaComissao);
                _valorDoImpostoDoMesDeJulho.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Julho.NumeroDoMes()).Sum(d => d.ValorDoImposto);

                _valorDoAluguelDoMesDeAgosto.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Agosto.NumeroDoMes()).Sum(d => d.ValorDoAluguel);
                _valorDaComissaoDoMesDeAgosto.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Agosto.NumeroDoMes()).Sum(d => d.ValorDaComissao);
                _valorDoImpostoDoMesDeAgosto.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Agosto.NumeroDoMes()).Sum(d => d.ValorDoImposto);

                _valorDoAluguelDoMesDeSetembro.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Setembro.NumeroDoMes()).Sum(d => d.ValorDoAluguel);
                _valorDaComissaoDoMesDeSetembro.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Setembro.NumeroDoMes()).Sum(d => d.ValorDaComissao);
                _valorDoImpostoDoMesDeSetembro.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Setembro.NumeroDoMes()).Sum(d => d.ValorDoImposto);

                _valorDoAluguelDoMesDeOutubro.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Outubro.NumeroDoMes()).Sum(d => d.ValorDoAluguel);
                _valorDaComissaoDoMesDeOutubro.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Outubro.NumeroDoMes()).Sum(d => d.ValorDaComissao);
                _valorDoImpostoDoMesDeOutubro.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Outubro.NumeroDoMes()).Sum(d => d.ValorDoImposto);

                _valorDoAluguelDoMesDeNovembro.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Novembro.NumeroDoMes()).Sum(d => d.ValorDoAluguel);
                _valorDaComissaoDoMesDeNovembro.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Novembro.NumeroDoMes()).Sum(d => d.ValorDaComissao);
                _valorDoImpostoDoMesDeNovembro.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Novembro.NumeroDoMes()).Sum(d => d.ValorDoImposto);

                // December closes the monthly series; an entry posted in any month 1 to 12 lands
                // in exactly one of these twelve filters.
                _valorDoAluguelDoMesDeDezembro.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Dezembro.NumeroDoMes()).Sum(d => d.ValorDoAluguel);
                _valorDaComissaoDoMesDeDezembro.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Dezembro.NumeroDoMes()).Sum(d => d.ValorDaComissao);
                _valorDoImpostoDoMesDeDezembro.Value = locacao.Where(d => d.DataDoLancamento.Month == Meses.Dezembro.NumeroDoMes()).Sum(d => d.ValorDoImposto);

                // Called only after every per-group value above is assigned, so the line the base
                // record writes holds this group's data; calling it earlier would mix in values
                // left by the previous group.
                base.AppendLine(stringBuilder);
            }
        }

        #endregion

    }
}
