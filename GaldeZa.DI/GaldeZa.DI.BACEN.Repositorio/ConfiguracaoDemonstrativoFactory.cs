/*
 * Builds one ConfiguracaoDemonstrativo for each of five financial statements. Each configuration
 * bundles the statement type, its data-base prefix and a set of delegates that read, clear,
 * create, fill, order and attach that statement's records on an apuracao. Each delegate casts its
 * untyped argument back to the method's own record class, so a configuration works only with
 * records of its own statement. The five methods differ in several ways: the record class and
 * apuracao collection they use, the level range treated as totalizing, whether a sign-inversion
 * rule is assigned, and whether Nivel is parsed from text.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.BACEN.Dominio;
using GaldeZa.DI.BACEN.Enumeradores;
using Obberel.DI;

namespace GaldeZa.DI.BACEN.Repositorio
{
    /// <summary>
    /// Holds no state; every call allocates a new configuration with new delegate instances, so
    /// changing one configuration does not affect another.
    /// </summary>
    public static class ConfiguracaoDemonstrativoFactory
    {
        /// <summary>
        /// Balance-sheet configuration. Levels 1 to 3 count as totalizing whatever the natureza,
        /// and only natureza 2 or 3 turns on sign inversion. Unlike the other four statements,
        /// Nivel is copied as it stands instead of being parsed.
        /// </summary>
        public static ConfiguracaoDemonstrativo CriarBalancoPatrimonial()
        {
            // None of these lambdas captures outside state, so each depends only on its arguments.
            // A cast to BalancoPatrimonial throws InvalidCastException if the delegate is handed a
            // record of another statement.
            return new ConfiguracaoDemonstrativo
            {
                TipoDemonstrativoEnum = TipoDemonstrativoEnum.BalancoPatriomonial,
                PrefixoDataBase = "BP",

                RegraContaTotalizadora = (nivel, natureza) => nivel >= 1 && nivel <= 3,

                RegraInversaoSinal = (natureza) => natureza == 2 || natureza == 3,

                ObterListaDemonstrativo = (apuracao) => apuracao.BalancosPatrimoniais.Cast<TableAdapter>().ToList(),

                LimparListaDemonstrativo = (apuracao, lista) =>
                {
                    // Remove is called on every existing record before the collection is replaced.
                    // After the replacement the old records can no longer be reached from the
                    // apuracao, so this order matters.
                    apuracao.BalancosPatrimoniais.ForEach(c => c.Remove());
                    // ObterListaDemonstrativo builds a new list with ToList, so a list it returned
                    // earlier is not emptied here, and later Add calls do not show up in it.
                    apuracao.BalancosPatrimoniais = new List<BalancoPatrimonial>();
                },

                CriarDemonstrativo = () => DBTaxOne.CreateObject<BalancoPatrimonial>(),

                PreencherValores = (obj, valores) =>
                {
                    // Throws InvalidCastException if obj is not a BalancoPatrimonial; valores is
                    // read field by field with no checks.
                    var balanco = (BalancoPatrimonial)obj;
                    balanco.CodigoConta = valores.CodigoConta;
                    balanco.DescricaoConta = valores.DescricaoConta;
                    balanco.Nivel = valores.Nivel;
                    balanco.ContaPai = valores.ContaPai;
                    // The source value and its presented value go only into the first data-base
                    // column. ObterValorApresentado later reads the same presented column back.
                    balanco.BPValorDtBase1 = valores.Valor;
                    balanco.BPValorDtBase1Apresentado = valores.ValorApresentado;
                    balanco.TipoConta = valores.TipoConta;
                    balanco.NaturezaConta = valores.NaturezaConta;
                    balanco.IdNotas = valores.IdNotas;
                    balanco.Notas = valores.Notas;
                    balanco.ContasContabil = valores.ContaContabil;
                },

                SetarBacenApuracaoId = (obj, id) => ((BalancoPatrimonial)obj).BacenApuracaoId = id,

                SetarOrdem = (obj, ordem) => ((BalancoPatrimonial)obj).Ordem = ordem,

                AdicionarNaLista = (apuracao, obj) => apuracao.BalancosPatrimoniais.Add((BalancoPatrimonial)obj),

                ObterValorApresentado = (obj) => ((BalancoPatrimonial)obj).BPValorDtBase1Apresentado,

                CriarRelacionado = (descricao) =>
                {
                    // Only creates the related record and labels it with the given description;
                    // linking it to a statement record is left to AdicionarRelacionado.
                    var rel = DBTaxOne.CreateObject<BalancoPatrimonialRelacionado>();
                    rel.DataBaseDescricao = descricao;
                    return rel;
                },

                AdicionarRelacionado = (obj, rel) => ((BalancoPatrimonial)obj).BalancosPatrimoniaisRelacionados.Add((BalancoPatrimonialRelacionado)rel)
            };
        }

        /// <summary>
        /// Income-statement configuration. It uses the same level 1 to 3 totalizing rule, but its
        /// inversion rule returns true for every natureza, so every account is flagged for sign
        /// inversion.
        /// </summary>
        public static ConfiguracaoDemonstrativo CriarDemonstracaoResultado()
        {
            // Apart from the record class, the DR column names and the parsed Nivel, the delegates
            // follow the balance-sheet pattern step for step.
            return new ConfiguracaoDemonstrativo
            {
                TipoDemonstrativoEnum = TipoDemonstrativoEnum.DemonstrativoResultado,
                PrefixoDataBase = "DRE",

                RegraContaTotalizadora = (nivel, natureza) => nivel >= 1 && nivel <= 3,

                RegraInversaoSinal = (natureza) => true,

                ObterListaDemonstrativo = (apuracao) => apuracao.DemonstracoesResultados.Cast<TableAdapter>().ToList(),

                LimparListaDemonstrativo = (apuracao, lista) =>
                {
                    // Removes every existing record first and only then swaps in the empty list,
                    // for the same reason as in the balance sheet.
                    apuracao.DemonstracoesResultados.ForEach(c => c.Remove());
                    apuracao.DemonstracoesResultados = new List<DemonstracaoResultado>();
                },

                CriarDemonstrativo = () => DBTaxOne.CreateObject<DemonstracaoResultado>(),

                PreencherValores = (obj, valores) =>
                {
                    var dre = (DemonstracaoResultado)obj;
                    dre.CodigoConta = valores.CodigoConta;
                    dre.DescricaoConta = valores.DescricaoConta;
                    // int.Parse turns the text Nivel into a number, e.g. "2" becomes 2.
                    // Non-numeric or blank text throws FormatException and null throws
                    // ArgumentNullException, which stops the fill partway through.
                    dre.Nivel = int.Parse(valores.Nivel);
                    dre.ContaPai = valores.ContaPai;
                    dre.DRValorDtBase1 = valores.Valor;
                    dre.DRValorDtBase1Apresentado = valores.ValorApresentado;
                    dre.TipoConta = valores.TipoConta;
                    dre.NaturezaConta = valores.NaturezaConta;
                    dre.IdNotas = valores.IdNotas;
                    dre.Notas = valores.Notas;
                    dre.ContasContabil = valores.ContaContabil;
                },

                SetarBacenApuracaoId = (obj, id) => ((DemonstracaoResultado)obj).BacenApuracaoId = id,

                SetarOrdem = (obj, ordem) => ((DemonstracaoResultado)obj).Ordem = ordem,

                AdicionarNaLista = (apuracao, obj) => apuracao.DemonstracoesResultados.Add((DemonstracaoResultado)obj),

                ObterValorApresentado = (obj) => ((DemonstracaoResultado)obj).DRValorDtBase1Apresentado,

                CriarRelacionado = (descricao) =>
                {
                    var rel = DBTaxOne.CreateObject<DemonstracaoResultadoRelacionado>();
                    rel.DataBaseDescricao = descricao;
                    return rel;
                },

                AdicionarRelacionado = (obj, rel) => ((DemonstracaoResultado)obj).DemonstracoesResultadosRelacionados.Add((DemonstracaoResultadoRelacionado)rel)
            };
        }

        /// <summary>
        /// Comprehensive-income configuration with the level 1 to 3 totalizing range. No
        /// RegraInversaoSinal is assigned, so that property keeps the value
        /// ConfiguracaoDemonstrativo gives it.
        /// </summary>
        public static ConfiguracaoDemonstrativo CriarDemonstracaoResultadoAbrangente()
        {
            return new ConfiguracaoDemonstrativo
            {
                TipoDemonstrativoEnum = TipoDemonstrativoEnum.DemonstrativoResultadoAbrangente,
                PrefixoDataBase = "DRA",

                RegraContaTotalizadora = (nivel, natureza) => nivel >= 1 && nivel <= 3,

                ObterListaDemonstrativo = (apuracao) => apuracao.DemonstracoesResultadosAbrangentes.Cast<TableAdapter>().ToList(),

                LimparListaDemonstrativo = (apuracao, lista) =>
                {
                    // Same clear-then-replace order as the other statements, applied to the
                    // comprehensive-income collection.
                    apuracao.DemonstracoesResultadosAbrangentes.ForEach(c => c.Remove());
                    apuracao.DemonstracoesResultadosAbrangentes = new List<DemonstracaoResultadoAbrangente>();
                },

                CriarDemonstrativo = () => DBTaxOne.CreateObject<DemonstracaoResultadoAbrangente>(),

                PreencherValores = (obj, valores) =>
                {
                    var dra = (DemonstracaoResultadoAbrangente)obj;
                    dra.CodigoConta = valores.CodigoConta;
                    dra.DescricaoConta = valores.DescricaoConta;
                    // The same int.Parse rules apply here: "3" becomes 3, and text that is not a
                    // number throws before the remaining fields are set.
                    dra.Nivel = int.Parse(valores.Nivel);
                    dra.ContaPai = valores.ContaPai;
                    dra.DRAValorDtBase1 = valores.Valor;
                    dra.DRAValorDtBase1Apresentado = valores.ValorApresentado;
                    dra.TipoConta = valores.TipoConta;
                    dra.NaturezaConta = valores.NaturezaConta;
                    dra.IdNotas = valores.IdNotas;
                    dra.Notas = valores.Notas;
                    dra.ContasContabil = valores.ContaContabil;
                },

                SetarBacenApuracaoId = (obj, id) => ((DemonstracaoResultadoAbrangente)obj).BacenApuracaoId = id,

                SetarOrdem = (obj, ordem) => ((DemonstracaoResultadoAbrangente)obj).Ordem = ordem,

                AdicionarNaLista = (apuracao, obj) => apuracao.DemonstracoesResultadosAbrangentes.Add((DemonstracaoResultadoAbrangente)obj),

                ObterValorApresentado = (obj) => ((DemonstracaoResultadoAbrangente)obj).DRAValorDtBase1Apresentado,

                CriarRelacionado = (descricao) =>
                {
                    var rel = DBTaxOne.CreateObject<DemonstracaoResultadoAbrangenteRelacionado>();
                    rel.DataBaseDescricao = descricao;
                    return rel;
                },

                AdicionarRelacionado = (obj, rel) => ((DemonstracaoResultadoAbrangente)obj).DemonstracoesResultadosAbrangentesRelacionados.Add((DemonstracaoResultadoAbrangenteRelacionado)rel)
            };
        }

        /// <summary>
        /// Cash-flow configuration. The test nivel &gt;= 1 &amp;&amp; nivel &lt; 2 makes only level
        /// 1 totalizing, e.g. a level 2 account is not totalizing here although it would be in the
        /// other statements. No inversion rule is set.
        /// </summary>
        public static ConfiguracaoDemonstrativo CriarDemonstracaoFluxoCaixa()
        {
            return new ConfiguracaoDemonstrativo
            {
                TipoDemonstrativoEnum = TipoDemonstrativoEnum.DemonstrativoFluxosCaixa,
                PrefixoDataBase = "DFC",

                RegraContaTotalizadora = (nivel, natureza) => nivel >= 1 && nivel < 2,

                ObterListaDemonstrativo = (apuracao) => apuracao.DemonstracoesDosFluxosDeCaixas.Cast<TableAdapter>().ToList(),

                LimparListaDemonstrativo = (apuracao, lista) =>
                {
                    // Every cash-flow record gets Remove before the collection reference is
                    // replaced with a new empty list.
                    apuracao.DemonstracoesDosFluxosDeCaixas.ForEach(c => c.Remove());
                    apuracao.DemonstracoesDosFluxosDeCaixas = new List<DemonstracaoDoFluxoDeCaixa>();
                },

                CriarDemonstrativo = () => DBTaxOne.CreateObject<DemonstracaoDoFluxoDeCaixa>(),

                PreencherValores = (obj, valores) =>
                {
                    var dfc = (DemonstracaoDoFluxoDeCaixa)obj;
                    dfc.CodigoConta = valores.CodigoConta;
                    dfc.DescricaoConta = valores.DescricaoConta;
                    // Parsing follows the same rules as the other statements; a Nivel such as "1"
                    // gives 1, the only totalizing level for this statement.
                    dfc.Nivel = int.Parse(valores.Nivel);
                    dfc.ContaPai = valores.ContaPai;
                    dfc.DFCValorDtBase1 = valores.Valor;
                    dfc.DFCValorDtBase1Apresentado = valores.ValorApresentado;
                    dfc.TipoConta = valores.TipoConta;
                    dfc.NaturezaConta = valores.NaturezaConta;
                    dfc.IdNotas = valores.IdNotas;
                    dfc.Notas = valores.Notas;
                    dfc.ContasContabil = valores.ContaContabil;
                },

                SetarBacenApuracaoId = (obj, id) => ((DemonstracaoDoFluxoDeCaixa)obj).BacenApuracaoId = id,

                SetarOrdem = (obj, ordem) => ((DemonstracaoDoFluxoDeCaixa)obj).Ordem = ordem,

                AdicionarNaLista = (apuracao, obj) => apuracao.DemonstracoesDosFluxosDeCaixas.Add((DemonstracaoDoFluxoDeCaixa)obj),

                ObterValorApresentado = (obj) => ((DemonstracaoDoFluxoDeCaixa)obj).DFCValorDtBase1Apresentado,

                CriarRelacionado = (descricao) =>
                {
                    var rel = DBTaxOne.CreateObject<DemonstracaoDoFluxoDeCaixaRelacionado>();
                    rel.DataBaseDescricao = descricao;
                    return rel;
                },

                AdicionarRelacionado = (obj, rel) => ((DemonstracaoDoFluxoDeCaixa)obj).DemonstracoesDosFluxosDeCaixaRelacionados.Add((DemonstracaoDoFluxoDeCaixaRelacionado)rel)
            };
        }

        /// <summary>
        /// Equity-changes configuration. The bound nivel &lt; 4 gives the same 1 to 3 range as the
        /// first three statements, written with an exclusive limit. No inversion rule is set.
        /// </summary>
        public static ConfiguracaoDemonstrativo CriarDemonstracaoMutacoesPatrimonio()
        {
            return new ConfiguracaoDemonstrativo
            {
                TipoDemonstrativoEnum = TipoDemonstrativoEnum.DemonstrativoMutuacoesPatrimonio,
                PrefixoDataBase = "DMP",

                RegraContaTotalizadora = (nivel, natureza) => nivel >= 1 && nivel < 4,

                ObterListaDemonstrativo = (apuracao) => apuracao.DemonstracoesDasMutacoesDoPatrimonio.Cast<TableAdapter>().ToList(),

                LimparListaDemonstrativo = (apuracao, lista) =>
                {
                    // Same clear order: Remove on each record, then a new empty list.
                    apuracao.DemonstracoesDasMutacoesDoPatrimonio.ForEach(c => c.Remove());
                    apuracao.DemonstracoesDasMutacoesDoPatrimonio = new List<DemonstracaoDasMutacoesDoPatrimonio>();
                },

                CriarDemonstrativo = () => DBTaxOne.CreateObject<DemonstracaoDasMutacoesDoPatrimonio>(),

                PreencherValores = (obj, valores) =>
                {
                    var dmp = (DemonstracaoDasMutacoesDoPatrimonio)obj;
                    dmp.CodigoConta = valores.CodigoConta;
                    dmp.DescricaoConta = valores.DescricaoConta;
                    // The parsed level feeds RegraContaTotalizadora, where a value such as 3
                    // counts as totalizing and 4 does not.
                    dmp.Nivel = int.Parse(valores.Nivel);
                    dmp.ContaPai = valores.ContaPai;
                    dmp.DMPValorDtBase1 = valores.Valor;
                    dmp.DMPValorDtBase1Apresentado = valores.ValorApresentado;
                    dmp.TipoConta = valores.TipoConta;
                    dmp.NaturezaConta = valores.NaturezaConta;
                    dmp.IdNotas = valores.IdNotas;
                    dmp.Notas = valores.Notas;
                    dmp.ContasContabil = valores.ContaContabil;
                },

                SetarBacenApuracaoId = (obj, id) => ((DemonstracaoDasMutacoesDoPatrimonio)obj).BacenApuracaoId = id,

                SetarOrdem = (obj, ordem) => ((DemonstracaoDasMutacoesDoPatrimonio)obj).Ordem = ordem,

                AdicionarNaLista = (apuracao, obj) => apuracao.DemonstracoesDasMutacoesDoPatrimonio.Add((DemonstracaoDasMutacoesDoPatrimonio)obj),

                ObterValorApresentado = (obj) => ((DemonstracaoDasMutacoesDoPatrimonio)obj).DMPValorDtBase1Apresentado,

                CriarRelacionado = (descricao) =>
                {
                    // Creates an unlinked related record with its description set;
                    // AdicionarRelacionado attaches it to the equity-changes record.
                    var rel = DBTaxOne.CreateObject<DemonstracaoDasMutacoesDoPatrimonioRelacionado>();
                    rel.DataBaseDescricao = descricao;
                    return rel;
                },

                AdicionarRelacionado = (obj, rel) => ((DemonstracaoDasMutacoesDoPatrimonio)obj).DemonstracoesDasMutacoesDosPatrimoniosRelacionados.Add((DemonstracaoDasMutacoesDoPatrimonioRelacionado)rel)
            };
        }
    }
}
