/*
 * Builds a fixed-width text file from one EscrituracaoDeclan and returns its path. GerarArquivo
 * loads the Entidade and its Responsavel rows first, and picks a main responsible and an
 * accountant. It then derives a timestamped file path and appends the records one at a time in
 * this order: 0001, 0100, 0200, fourteen 0300, one 0400 per distribution item, twelve monthly
 * 0500, then the 9999 trailer. Two running values cross all of these steps: seq numbers every
 * record, and somatorio adds up the amounts for the trailer. DecimalConverter reads and writes
 * amounts with two implied decimals, and Registro0001 defines the header layout.
 */
using GaldeZa.DI.Entidades;
using FileHelpers;
using System;
using Obberel.DI;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DeclanRJ.Registros
{
    /// <summary>
    /// Conversor que divide por cem
    /// </summary>
    public class DecimalConverter : ConverterBase
    {
        /// <summary>
        /// Reads a digits-only amount that has two implied decimal places. For example, "123450"
        /// parses to 123450, and dividing by 100 gives 1234.50. decimal.Parse uses the current
        /// culture and throws on empty or non-numeric text, so a blank field is not read as zero.
        /// </summary>
        public override object StringToField(string from)
        {
            return Convert.ToDecimal(decimal.Parse(from) / 100);
        }

        /// <summary>
        /// Writes the reverse form. The value is formatted with exactly two decimals, and then
        /// every comma and period is removed. For example, 1234.5 becomes "1234.50" and then
        /// "123450". Stripping both characters gives the same digits whichever one the current
        /// culture uses as its decimal mark. A negative value keeps its minus sign. The cast throws
        /// if the field holds anything other than a decimal.
        /// </summary>
        public override string FieldToString(object fieldValue)
        {
            return string.Format("{0:0.00}", (decimal)fieldValue).Replace(",", "").Replace(".", "");
        }
    }
    /// <summary>
    /// Apart from contabilistaCargo, no state survives between calls. Each GerarArquivo call keeps
    /// its own counter, total and path in locals, so one instance can produce several files.
    /// </summary>
    public class EscrituracaoDeclanArquivo
    {
        /// <summary>
        /// Cargo value that marks a Responsavel as the accountant. GerarArquivo puts the first
        /// person with this value in the contabilista fields of record 0100, and prefers anyone
        /// else as the main responsible.
        /// </summary>
        int contabilistaCargo = 900;
        /// <summary>
        /// Returns the full path of the written file. GetEntidade and GetResponsaveis both run, and
        /// can throw, before anything is written, so a missing entity or responsible leaves no
        /// file. After that, every record is written as soon as its fields are set, so the order of
        /// the AppendToFile calls is the line order of the file.
        /// </summary>
        public string GerarArquivo(string folder, EscrituracaoDeclan escrituracao)
        {
            // Record sequence counter. Each record takes ++seq, so the first record gets 1 and the
            // numbering has no gaps. With no distribution items, the records before the trailer
            // are 1 + 1 + 1 + 14 + 12 = 29, and the trailer gets 30.
            int seq = 0;

            var entidade = GetEntidade(escrituracao.EntidadeId);
            var responsaveis = GetResponsaveis(entidade);

            // The main responsible is the first person whose Cargo differs from contabilistaCargo.
            // If everyone linked has that Cargo, the first in the list is used, so one person can
            // fill both roles. GetResponsaveis never returns an empty list, so responsavel is not
            // null here.
            var responsavel = responsaveis.FirstOrDefault(c => c.Cargo != contabilistaCargo) ?? responsaveis.FirstOrDefault();
            // Null when nobody has the accountant Cargo. Record 0100 then gets null in its three
            // contabilista fields through the ?. operator.
            var contabilista = responsaveis.FirstOrDefault(c => c.Cargo == contabilistaCargo);
            // The path is computed once and shared by every engine below. Because each engine
            // appends, all records land in this one file in call order.
            var arquivoDeclan = GetFileName(folder, entidade, escrituracao.AnoReferencia);
            // Each record type gets its own FileHelperEngine<T>, because the engine writes with
            // the layout of T. One engine cannot write another record type.
            var engine0001 = new FileHelperEngine<Registro0001>();
            // Running total of every amount written, closed into the 9999 trailer. It adds the
            // sixteen 0200 amounts, the fourteen 0300 values, each 0400 value and both revenue
            // fields of all twelve 0500 records. The zeros in Campo7 and Campo8 of 0500 are not
            // added.
            decimal somatorio = default(decimal);

            // Header record, appended first so it gets sequence 1. Its date comes from the
            // database server clock, read separately from the reading GetFileName used just
            // before.
            var r0001 = new Registro0001
            {
                Campo1 = "0001",
                Campo2 = DataBaseAdapter.GetServerDate(),
                Campo3 = "N",
                Campo4 = escrituracao.Versao,
                Campo5 = string.Empty,
                Campo6 = ++seq,
            };

            engine0001.AppendToFile(arquivoDeclan, r0001);

            var engine0100 = new FileHelperEngine<Registro0100>();
            // Identification record, sequence 2. Flags are written as "S" or "N", except Campo6,
            // which is "A" when TemSimplesNacional returns true. Campo23 carries the activity end
            // date only for a DeclaracaoDeBaixa and is null otherwise. Campo16 to Campo18 always
            // come from responsavel.
            var r0100 = new Registro0100
            {
                Campo1 = "0100",
                Campo2 = "000000000000001",
                Campo3 = entidade.IE.NoSimbols(),
                Campo4 = escrituracao.AnoReferencia,
                Campo5 = escrituracao.DeclaracaoRetificadora ? "S" : "N",
                Campo6 = escrituracao.TemSimplesNacional() ? "A" : "N",
                Campo7 = "J",
                Campo8 = entidade.CNPJ.NoSimbols(),
                Campo9 = entidade.RazaoSocial,
                Campo10 = entidade.Email,
                Campo11 = entidade.FoneDDD,
                Campo12 = entidade.Fone,
                Campo13 = entidade.FaxDDD,
                Campo14 = entidade.Fax,
                Campo15 = escrituracao.CodigoDeclan.ComZerosAEsquerda(8),
                Campo16 = responsavel.Nome,
                Campo17 = responsavel.FoneDDD,
                Campo18 = responsavel.Fone,
                Campo19 = contabilista?.Nome,
                Campo20 = contabilista?.FoneDDD,
                Campo21 = contabilista?.Fone,
                Campo22 = escrituracao.DeclaracaoDeBaixa ? "S" : "N",
                Campo23 = escrituracao.DeclaracaoDeBaixa ? escrituracao.DataEncerramentoAtividade : (DateTime?)null,
                Campo24 = escrituracao.ResumoOperacoesDeclan.EstabelecimentoPrincipal ? "S" : "N",
                Campo25 = escrituracao.ResumoOperacoesDeclan.EstabelecimentoUnico ? "S" : "N",
                Campo26 = escrituracao.ResumoOperacoesDeclan.EstabelecimentoSemReceita ? "S" : "N",
                Campo27 = escrituracao.ResumoOperacoesDeclan.EmpresaSemReceita ? "S" : "N",
                Campo28 = ++seq,
            };

            engine0100.AppendToFile(arquivoDeclan, r0100);

            var engine0200 = new FileHelperEngine<Registro0200>();
            // Summary record, sequence 3: seven S/N flags, then the sixteen service and goods
            // amounts for entries and exits. Campo3 is "N" here, as in every 0300 and 0400 record.
            var r0200 = new Registro0200
            {
                Campo1 = "0200",
                Campo2 = "000000000000001",
                Campo3 = "N",
                Campo4 = escrituracao.ResumoOperacoesDeclan.ApresentouMovimentosDeOperacoesOuPrestacoes ? "S" : "N",
                Campo5 = escrituracao.ResumoOperacoesDeclan.PraticouOperacoesOuPrestacoesNaoRegistradas ? "S" : "N",
                Campo6 = escrituracao.ResumoOperacoesDeclan.ExerceuAtividadeIndustriaComercio ? "S" : "N",
                Campo7 = escrituracao.ResumoOperacoesDeclan.ExerceuAtividadeGeracaoEnergiaEletrica ? "S" : "N",
                Campo8 = escrituracao.ResumoOperacoesDeclan.ProdutoAgropecuario ? "S" : "N",
                Campo9 = escrituracao.ResumoOperacoesDeclan.ContribuintePossuiEstabelecimentoDispensado ? "S" : "N",
                Campo10 = escrituracao.ResumoOperacoesDeclan.ContribuinteAutoriazadoRecolherICMS ? "S" : "N",
                Campo11 = escrituracao.ResumoOperacoesDeclan.ResumoServicoEntradaEstado,
                Campo12 = escrituracao.ResumoOperacoesDeclan.ResumoServicoEntradaOutrosEstados,
                Campo13 = escrituracao.ResumoOperacoesDeclan.ResumoServicoEntradaExterior,
                Campo14 = escrituracao.ResumoOperacoesDeclan.ResumoServicoEntradaTotal,
                Campo15 = escrituracao.ResumoOperacoesDeclan.ResumoServicoSaidaEstado,
                Campo16 = escrituracao.ResumoOperacoesDeclan.ResumoServicoSaidaOutrosEstados,
                Campo17 = escrituracao.ResumoOperacoesDeclan.ResumoServicoSaidaExterior,
                Campo18 = escrituracao.ResumoOperacoesDeclan.ResumoServicoSaidaTotal,
                Campo19 = escrituracao.ResumoOperacoesDeclan.ResumoMercadoriaEntradaEstado,
                Campo20 = escrituracao.ResumoOperacoesDeclan.ResumoMercadoriaEntradaOutrosEstados,
                Campo21 = escrituracao.ResumoOperacoesDeclan.ResumoMercadoriaEntradaExterior,
                Campo22 = escrituracao.ResumoOperacoesDeclan.ResumoMercadoriaEntradaTotal,
                Campo23 = escrituracao.ResumoOperacoesDeclan.ResumoMercadoriaSaidaEstado,
                Campo24 = escrituracao.ResumoOperacoesDeclan.ResumoMercadoriaSaidaOutrosEstados,
                Campo25 = escrituracao.ResumoOperacoesDeclan.ResumoMercadoriaSaidaExterior,
                Campo26 = escrituracao.ResumoOperacoesDeclan.ResumoMercadoriaSaidaTotal,
                Campo27 = string.Empty,
                Campo28 = ++seq,
            };
            // Adds all sixteen amounts of the 0200 record exactly as written, the four Total
            // fields included, so nothing is skipped or subtracted. For example, entries of
            // 100.00, 50.00 and 0.00 with a Total of 150.00 add 300.00 from that group.
            somatorio =
                // Campo 11 ao 26
                escrituracao.ResumoOperacoesDeclan.ResumoServicoEntradaEstado +
                escrituracao.ResumoOperacoesDeclan.ResumoServicoEntradaOutrosEstados +
                escrituracao.ResumoOperacoesDeclan.ResumoServicoEntradaExterior +
                escrituracao.ResumoOperacoesDeclan.ResumoServicoEntradaTotal +
                escrituracao.ResumoOperacoesDeclan.ResumoServicoSaidaEstado +
                escrituracao.ResumoOperacoesDeclan.ResumoServicoSaidaOutrosEstados +
                escrituracao.ResumoOperacoesDeclan.ResumoServicoSaidaExterior +
                escrituracao.ResumoOperacoesDeclan.ResumoServicoSaidaTotal +
                escrituracao.ResumoOperacoesDeclan.ResumoMercadoriaEntradaEstado +
                escrituracao.ResumoOperacoesDeclan.ResumoMercadoriaEntradaOutrosEstados +
                escrituracao.ResumoOperacoesDeclan.ResumoMercadoriaEntradaExterior +
                escrituracao.ResumoOperacoesDeclan.ResumoMercadoriaEntradaTotal +
                escrituracao.ResumoOperacoesDeclan.ResumoMercadoriaSaidaEstado +
                escrituracao.ResumoOperacoesDeclan.ResumoMercadoriaSaidaOutrosEstados +
                escrituracao.ResumoOperacoesDeclan.ResumoMercadoriaSaidaExterior +
                escrituracao.ResumoOperacoesDeclan.ResumoMercadoriaSaidaTotal;

            engine0200.AppendToFile(arquivoDeclan, r0200);
            var engine0300 = new FileHelperEngine<Registro0300>();

            // One Registro0300 instance serves all fourteen value records below. Every field is
            // reassigned before each AppendToFile, and each append writes the current values at
            // once, so nothing carries over from one record to the next.
            var r0300 = new Registro0300();

            r0300.Campo1 = "0300";
            r0300.Campo2 = "000000000000001";
            r0300.Campo3 = "N";
            // Campo4 holds the item code of each 0300 record and Campo5 its amount. The fourteen
            // codes are written in the order shown, not sorted, and take sequence 4 to 17.
            r0300.Campo4 = "00007";
            r0300.Campo5 = escrituracao.ResumoOperacoesDeclan.EntradaOpRelativasAtivoImobilizado;
            r0300.Campo6 = string.Empty;
            r0300.Campo7 = ++seq;

            engine0300.AppendToFile(arquivoDeclan, r0300);
            // Each 0300 amount goes into the total unchanged. A negative value lowers somatorio,
            // and a zero still produces a record.
            somatorio += escrituracao.ResumoOperacoesDeclan.EntradaOpRelativasAtivoImobilizado;

            r0300.Campo1 = "0300";
            r0300.Campo2 = "000000000000001";
            r0300.Campo3 = "N";
            r0300.Campo4 = "00008";
            r0300.Campo5 = escrituracao.ResumoOperacoesDeclan.EntradaOpRelativasUsoConsumo;
            r0300.Campo6 = string.Empty;
            r0300.Campo7 = ++seq;

            engine0300.AppendToFile(arquivoDeclan, r0300);
            somatorio += escrituracao.ResumoOperacoesDeclan.EntradaOpRelativasUsoConsumo;

            r0300.Campo1 = "0300";
            r0300.Campo2 = "000000000000001";
            r0300.Campo3 = "N";
            r0300.Campo4 = "00010";
            r0300.Campo5 = escrituracao.ResumoOperacoesDeclan.EntradaIPIEntradaMateriaPrima;
            r0300.Campo6 = string.Empty;
            r0300.Campo7 = ++seq;

            engine0300.AppendToFile(arquivoDeclan, r0300);
            somatorio += escrituracao.ResumoOperacoesDeclan.EntradaIPIEntradaMateriaPrima;

            r0300.Campo1 = "0300";
            r0300.Campo2 = "000000000000001";
            r0300.Campo3 = "N";
            r0300.Campo4 = "00036";
            r0300.Campo5 = escrituracao.ResumoOperacoesDeclan.EntradaOpqueNaoSaoFGdoICMS;
            r0300.Campo6 = string.Empty;
            r0300.Campo7 = ++seq;

            engine0300.AppendToFile(arquivoDeclan, r0300);
            somatorio += escrituracao.ResumoOperacoesDeclan.EntradaOpqueNaoSaoFGdoICMS;

            r0300.Campo1 = "0300";
            r0300.Campo2 = "000000000000001";
            r0300.Campo3 = "N";
            r0300.Campo4 = "00025";
            r0300.Campo5 = escrituracao.ResumoOperacoesDeclan.EntradaICMSRetidoSubstTributaria;
            r0300.Campo6 = string.Empty;
            r0300.Campo7 = ++seq;

            engine0300.AppendToFile(arquivoDeclan, r0300);
            somatorio += escrituracao.ResumoOperacoesDeclan.EntradaICMSRetidoSubstTributaria;

            r0300.Campo1 = "0300";
            r0300.Campo2 = "000000000000001";
            r0300.Campo3 = "N";
            r0300.Campo4 = "00002";
            r0300.Campo5 = escrituracao.ResumoOperacoesDeclan.SaidaOpRelativasAtivoImobilizado;
            r0300.Campo6 = string.Empty;
            r0300.Campo7 = ++seq;

            engine0300.AppendToFile(arquivoDeclan, r0300);
            somatorio += escrituracao.ResumoOperacoesDeclan.SaidaOpRelativasAtivoImobilizado;

            r0300.Campo1 = "0300";
            r0300.Campo2 = "000000000000001";
            r0300.Campo3 = "N";
            r0300.Campo4 = "00003";
            r0300.Campo5 = escrituracao.ResumoOperacoesDeclan.SaidaOpRelativasUsoConsumo;
            r0300.Campo6 = string.Empty;
            r0300.Campo7 = ++seq;

            engine0300.AppendToFile(arquivoDeclan, r0300);
            somatorio += escrituracao.ResumoOperacoesDeclan.SaidaOpRelativasUsoConsumo;

            r0300.Campo1 = "0300";
            r0300.Campo2 = "000000000000001";
            r0300.Campo3 = "N";
            r0300.Campo4 = "00005";
            r0300.Campo5 = escrituracao.ResumoOperacoesDeclan.SaidaIPINaoIntegraBaseICMS;
            r0300.Campo6 = string.Empty;
            r0300.Campo7 = ++seq;

            // Here the total is updated before the append, and elsewhere after it. The append
            // never touches somatorio, so the result is the same either way.
            somatorio += escrituracao.ResumoOperacoesDeclan.SaidaIPINaoIntegraBaseICMS;
            engine0300.AppendToFile(arquivoDeclan, r0300);

            r0300.Campo1 = "0300";
            r0300.Campo2 = "000000000000001";
            r0300.Campo3 = "N";
            r0300.Campo4 = "00029";
            r0300.Campo5 = escrituracao.ResumoOperacoesDeclan.SaidaIPIIntegraBaseICMS;
            r0300.Campo6 = string.Empty;
            r0300.Campo7 = ++seq;

            somatorio += escrituracao.ResumoOperacoesDeclan.SaidaIPIIntegraBaseICMS;
            engine0300.AppendToFile(arquivoDeclan, r0300);

            r0300.Campo1 = "0300";
            r0300.Campo2 = "000000000000001";
            r0300.Campo3 = "N";
            r0300.Campo4 = "00037";
            r0300.Campo5 = escrituracao.ResumoOperacoesDeclan.SaidaOpqueNaoSaoFGdoICMS;
            r0300.Campo6 = string.Empty;
            r0300.Campo7 = ++seq;

            engine0300.AppendToFile(arquivoDeclan, r0300);
            somatorio += escrituracao.ResumoOperacoesDeclan.SaidaOpqueNaoSaoFGdoICMS;

            r0300.Campo1 = "0300";
            r0300.Campo2 = "000000000000001";
            r0300.Campo3 = "N";
            r0300.Campo4 = "00024";
            r0300.Campo5 = escrituracao.ResumoOperacoesDeclan.SaidaICMSRetidoSubstTributaria;
            r0300.Campo6 = string.Empty;
            r0300.Campo7 = ++seq;

            engine0300.AppendToFile(arquivoDeclan, r0300);
            somatorio += escrituracao.ResumoOperacoesDeclan.SaidaICMSRetidoSubstTributaria;

            // The opening and closing stock values are summed into the total like the movement
            // amounts, and both are included.
            r0300.Campo1 = "0300";
            r0300.Campo2 = "000000000000001";
            r0300.Campo3 = "N";
            r0300.Campo4 = "00013";
            r0300.Campo5 = escrituracao.ResumoOperacoesDeclan.EstoqueInicial;
            r0300.Campo6 = string.Empty;
            r0300.Campo7 = ++seq;

            engine0300.AppendToFile(arquivoDeclan, r0300);
            somatorio += escrituracao.ResumoOperacoesDeclan.EstoqueInicial;

            r0300.Campo1 = "0300";
            r0300.Campo2 = "000000000000001";
            r0300.Campo3 = "N";
            r0300.Campo4 = "00014";
            r0300.Campo5 = escrituracao.ResumoOperacoesDeclan.EstoqueFinal;
            r0300.Campo6 = string.Empty;
            r0300.Campo7 = ++seq;

            engine0300.AppendToFile(arquivoDeclan, r0300);
            somatorio += escrituracao.ResumoOperacoesDeclan.EstoqueFinal;

            r0300.Campo1 = "0300";
            r0300.Campo2 = "000000000000001";
            r0300.Campo3 = "N";
            r0300.Campo4 = "00031";
            r0300.Campo5 = escrituracao.ResumoOperacoesDeclan.ImportacaoDestinadaIndustOuComerc;
            r0300.Campo6 = string.Empty;
            r0300.Campo7 = ++seq;

            engine0300.AppendToFile(arquivoDeclan, r0300);
            somatorio += escrituracao.ResumoOperacoesDeclan.ImportacaoDestinadaIndustOuComerc;

            var engine0400 = new FileHelperEngine<Registro0400>();

            // One instance is reused for every distribution item, as with r0300. An empty
            // DistribuicoesVA writes no 0400 record and leaves seq and somatorio unchanged. With
            // three items, they take sequence 18, 19 and 20. A null DistribuicoesVA makes the
            // foreach throw after the earlier records are already in the file.
            var r0400 = new Registro0400();

            foreach (var d in escrituracao.ResumoOperacoesDeclan.DistribuicoesVA)
            {
                r0400.Campo1 = "0400";
                r0400.Campo2 = "000000000000001";
                r0400.Campo3 = "N";
                // Code, municipality code and value are copied straight from each item, with no
                // check for duplicates or zero values.
                r0400.Campo4 = d.Codigo;
                r0400.Campo5 = d.CodigoMunicipio;
                r0400.Campo6 = d.Valor;
                r0400.Campo7 = string.Empty;
                r0400.Campo8 = ++seq;

                engine0400.AppendToFile(arquivoDeclan, r0400);
                somatorio += d.Valor;

            }

            var engine0500 = new FileHelperEngine<Registro0500>();

            // Twelve monthly records follow, with Campo3 running from "01" to "12" in calendar
            // order. With N distribution items, they take sequence 18+N to 29+N. Campo4 is the
            // monthly S/N flag, and Campo7 and Campo8 are fixed at zero.
            var r0500 = new Registro0500();
            r0500.Campo1 = "0500";
            r0500.Campo2 = "000000000000001";
            r0500.Campo3 = "01";
            r0500.Campo4 = escrituracao.ResumoOperacoesDeclan.SimplesNacionalJaneiro ? "S" : "N";
            r0500.Campo5 = escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEstabelecimentoJaneiro;
            r0500.Campo6 = escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEmpresaJaneiro;
            r0500.Campo7 = 0;
            r0500.Campo8 = 0;
            r0500.Campo9 = string.Empty;
            r0500.Campo10 = ++seq;

            engine0500.AppendToFile(arquivoDeclan, r0500);
            // Both the establishment revenue and the company revenue of each month go into the
            // total. For example, 1000.00 in each field adds 2000.00 to somatorio.
            somatorio += escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEstabelecimentoJaneiro;
            somatorio += escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEmpresaJaneiro;

            r0500.Campo1 = "0500";
            r0500.Campo2 = "000000000000001";
            r0500.Campo3 = "02";
            r0500.Campo4 = escrituracao.ResumoOperacoesDeclan.SimplesNacionalFevereiro ? "S" : "N";
            r0500.Campo5 = escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEstabelecimentoFevereiro;
            r0500.Campo6 = escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEmpresaFevereiro;
            r0500.Campo7 = 0;
            r0500.Campo8 = 0;
            r0500.Campo9 = string.Empty;
            r0500.Campo10 = ++seq;

            engine0500.AppendToFile(arquivoDeclan, r0500);
            somatorio += escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEstabelecimentoFevereiro;
            somatorio += escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEmpresaFevereiro;

            r0500.Campo1 = "0500";
            r0500.Campo2 = "000000000000001";
            r0500.Campo3 = "03";
            r0500.Campo4 = escrituracao.ResumoOperacoesDeclan.SimplesNacionalMarco ? "S" : "N";
            r0500.Campo5 = escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEstabelecimentoMarco;
            r0500.Campo6 = escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEmpresaMarco;
            r0500.Campo7 = 0;
            r0500.Campo8 = 0;
            r0500.Campo9 = string.Empty;
            r0500.Campo10 = ++seq;

            engine0500.AppendToFile(arquivoDeclan, r0500);
            somatorio += escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEstabelecimentoMarco;
            somatorio += escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEmpresaMarco;

            r0500.Campo1 = "0500";
            r0500.Campo2 = "000000000000001";
            r0500.Campo3 = "04";
            r0500.Campo4 = escrituracao.ResumoOperacoesDeclan.SimplesNacionalAbril ? "S" : "N";
            r0500.Campo5 = escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEstabelecimentoAbril;
            r0500.Campo6 = escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEmpresaAbril;
            r0500.Campo7 = 0;
            r0500.Campo8 = 0;
            r0500.Campo9 = string.Empty;
            r0500.Campo10 = ++seq;

            engine0500.AppendToFile(arquivoDeclan, r0500);
            somatorio += escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEstabelecimentoAbril;
            somatorio += escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEmpresaAbril;

            r0500.Campo1 = "0500";
            r0500.Campo2 = "000000000000001";
            r0500.Campo3 = "05";
            r0500.Campo4 = escrituracao.ResumoOperacoesDeclan.SimplesNacionalMaio ? "S" : "N";
            r0500.Campo5 = escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEstabelecimentoMaio;
            r0500.Campo6 = escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEmpresaMaio;
            r0500.Campo7 = 0;
            r0500.Campo8 = 0;
            r0500.Campo9 = string.Empty;
            r0500.Campo10 = ++seq;

            engine0500.AppendToFile(arquivoDeclan, r0500);
            somatorio += escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEstabelecimentoMaio;
            somatorio += escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEmpresaMaio;

            r0500.Campo1 = "0500";
            r0500.Campo2 = "000000000000001";
            r0500.Campo3 = "06";
            r0500.Campo4 = escrituracao.ResumoOperacoesDeclan.SimplesNacionalJunho ? "S" : "N";
            r0500.Campo5 = escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEstabelecimentoJunho;
            r0500.Campo6 = escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEmpresaJunho;
            r0500.Campo7 = 0;
            r0500.Campo8 = 0;
            r0500.Campo9 = string.Empty;
            r0500.Campo10 = ++seq;

            engine0500.AppendToFile(arquivoDeclan, r0500);
            somatorio += escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEstabelecimentoJunho;
            somatorio += escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEmpresaJunho;

            r0500.Campo1 = "0500";
            r0500.Campo2 = "000000000000001";
            r0500.Campo3 = "07";
            r0500.Campo4 = escrituracao.ResumoOperacoesDeclan.SimplesNacionalJulho ? "S" : "N";
            r0500.Campo5 = escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEstabelecimentoJulho;
            r0500.Campo6 = escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEmpresaJulho;
            r0500.Campo7 = 0;
            r0500.Campo8 = 0;
            r0500.Campo9 = string.Empty;
            r0500.Campo10 = ++seq;

            engine0500.AppendToFile(arquivoDeclan, r0500);
            somatorio += escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEstabelecimentoJulho;
            somatorio += escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEmpresaJulho;

            r0500.Campo1 = "0500";
            r0500.Campo2 = "000000000000001";
            r0500.Campo3 = "08";
            r0500.Campo4 = escrituracao.ResumoOperacoesDeclan.SimplesNacionalAgosto ? "S" : "N";
            r0500.Campo5 = escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEstabelecimentoAgosto;
            r0500.Campo6 = escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEmpresaAgosto;
            r0500.Campo7 = 0;
            r0500.Campo8 = 0;
            r0500.Campo9 = string.Empty;
            r0500.Campo10 = ++seq;

            engine0500.AppendToFile(arquivoDeclan, r0500);

            somatorio += escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEstabelecimentoAgosto;
            somatorio += escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEmpresaAgosto;

            r0500.Campo1 = "0500";
            r0500.Campo2 = "000000000000001";
            r0500.Campo3 = "09";
            r0500.Campo4 = escrituracao.ResumoOperacoesDeclan.SimplesNacionalSetembro ? "S" : "N";
            r0500.Campo5 = escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEstabelecimentoSetembro;
            r0500.Campo6 = escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEmpresaSetembro;
            r0500.Campo7 = 0;
            r0500.Campo8 = 0;
            r0500.Campo9 = string.Empty;
            r0500.Campo10 = ++seq;

            engine0500.AppendToFile(arquivoDeclan, r0500);

            somatorio += escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEstabelecimentoSetembro;
            somatorio += escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEmpresaSetembro;

            r0500.Campo1 = "0500";
            r0500.Campo2 = "000000000000001";
            r0500.Campo3 = "10";
            r0500.Campo4 = escrituracao.ResumoOperacoesDeclan.SimplesNacionalOutubro ? "S" : "N";
            r0500.Campo5 = escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEstabelecimentoOutubro;
            r0500.Campo6 = escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEmpresaOutubro;
            r0500.Campo7 = 0;
            r0500.Campo8 = 0;
            r0500.Campo9 = string.Empty;
            r0500.Campo10 = ++seq;

            engine0500.AppendToFile(arquivoDeclan, r0500);

            somatorio += escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEstabelecimentoOutubro;
            somatorio += escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEmpresaOutubro;

            r0500.Campo1 = "0500";
            r0500.Campo2 = "000000000000001";
            r0500.Campo3 = "11";
            r0500.Campo4 = escrituracao.ResumoOperacoesDeclan.SimplesNacionalNovembro ? "S" : "N";
            r0500.Campo5 = escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEstabelecimentoNovembro;
            r0500.Campo6 = escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEmpresaNovembro;
            r0500.Campo7 = 0;
            r0500.Campo8 = 0;
            r0500.Campo9 = string.Empty;
            r0500.Campo10 = ++seq;

            engine0500.AppendToFile(arquivoDeclan, r0500);

            somatorio += escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEstabelecimentoNovembro;
            somatorio += escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEmpresaNovembro;

            r0500.Campo1 = "0500";
            r0500.Campo2 = "000000000000001";
            r0500.Campo3 = "12";
            r0500.Campo4 = escrituracao.ResumoOperacoesDeclan.SimplesNacionalDezembro ? "S" : "N";
            r0500.Campo5 = escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEstabelecimentoDezembro;
            r0500.Campo6 = escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEmpresaDezembro;
            r0500.Campo7 = 0;
            r0500.Campo8 = 0;
            r0500.Campo9 = string.Empty;
            r0500.Campo10 = ++seq;

            // For December the total is updated before the append. The trailer value is the same
            // either way, because all twelve months are summed before r9999 is built.
            somatorio += escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEstabelecimentoDezembro;
            somatorio += escrituracao.ResumoOperacoesDeclan.ReceitaBrutaEmpresaDezembro;

            engine0500.AppendToFile(arquivoDeclan, r0500);

            var engine9999 = new FileHelperEngine<Registro9999>();

            // Trailer record. Campo4 takes the final ++seq and Campo6 reads seq without
            // incrementing it, so both hold the count of all records including this one: 30 with
            // no 0400 records. Campo2 carries somatorio, and Campo3 is fixed at 1.
            var r9999 = new Registro9999
            {
                Campo1 = "9999",
                Campo2 = somatorio,
                Campo3 = 1,
                Campo4 = ++seq,
                Campo5 = string.Empty,
                Campo6 = seq,
            };

            engine9999.AppendToFile(arquivoDeclan, r9999);

            // Callers get the full path built by GetFileName, not just the file name.
            return arquivoDeclan;
        }
        /// <summary>
        /// Builds folder, a backslash, then the IE without symbols, the reference year and the
        /// server time's year, month, day, hour, minute and second, joined by underscores, with the
        /// .dcl extension. The date parts are not zero-padded, so month 3 and minute 7 appear as
        /// _3_ and _7_. For a given IE and reference year, the name differs only from one second to
        /// the next.
        /// </summary>
        private string GetFileName(string folder, Entidade entidade, int anoReferencia)
        {
            var data = DataBaseAdapter.GetServerDate();
            return string.Format("{0}\\{1}_{2}_{3}_{4}_{5}_{6}_{7}_{8}.dcl", folder, entidade.IE.NoSimbols(), anoReferencia, data.Year, data.Month, data.Day, data.Hour, data.Minute, data.Second);
        }

        /// <summary>
        /// Loads the Entidade by primary key. If none exists it throws a plain Exception, which
        /// stops GerarArquivo before the path is built or any record is written.
        /// </summary>
        private Entidade GetEntidade(int entidadeId)
        {
            var entidade = DBGaldeZa.GetByKey<Entidade>(entidadeId);

            if (entidade == null)
            {
                throw new Exception("Entidade não Encontrada!");
            }
            return entidade;

        }

        /// <summary>
        /// Two-step lookup. It first reads the EntidadeResponsavel link rows for this entity, then
        /// the Responsavel rows whose ID matches any linked ID. If either step finds nothing, it
        /// throws the same Exception, so the caller always receives at least one Responsavel.
        /// </summary>
        private List<Responsavel> GetResponsaveis(Entidade entidade)
        {
            var responsaveisEntidade = DBGaldeZa.GetAll<EntidadeResponsavel>(new KeyValuePair<string, object>(EntidadeResponsavel.FieldsName.Entidade, entidade.ID));
            if (!responsaveisEntidade.Any())
            {
                throw new Exception("Não existem responsáveis cadastrados na entidade!");
            }
            // The created Responsavel object provides the column map for the query conditions, and
            // its FillCollection runs the query and returns the results.
            var objResponsavel = DBGaldeZa.CreateObject<Responsavel>();
            var query = new TableQuery(objResponsavel, false);
            foreach (var r in responsaveisEntidade)
            {
                // Each linked ID adds a condition on the ID column joined with OR, so a row
                // matching any linked ID is returned. With a single link this is one equality
                // condition.
                query.Where.Add(new QueryParam(objResponsavel.Collumns[Responsavel.FieldsName.ID], r.Responsavel) { Relationship = eRelationship.OR });
            }
            var responsaveis = objResponsavel.FillCollection<Responsavel>(query);
            if (responsaveis.Count == 0)
            {
                throw new Exception("Não existem responsáveis cadastrados na entidade!");
            }
            return responsaveis;
        }
    }
    /// <summary>
    /// FileHelpers fixed-width header layout. The field widths add up to 4 + 14 + 1 + 10 + 326 + 5
    /// = 360 characters per line. Fields are laid out in declaration order, so reordering them
    /// changes the columns.
    /// </summary>
    [FixedLengthRecordAttribute()]
    /// <summary>
    /// 0001 - Cabeçalho de arquivo.
    /// 
    /// </summary>
    public class Registro0001
    {

        /// <summary>
        /// Record type, which GerarArquivo fills with "0001". Those four characters fill the width
        /// exactly.
        /// </summary>
        [FieldFixedLength(4)]
        public string Campo1;

        /// AAAAMMDDHHmmss		
        /// Campo pode ser "recheado" com espaços à direita:
        /// AAAAMMDD
        /// Campo deve ser o mesmo do Registro Mestre (Campo 1)

        [FieldFixedLength(14)]
        [FieldConverter(ConverterKind.Date, "yyyyMMddHHmmss")]
        public DateTime Campo2;

        /// N = Arquivo Normal
        /// C = Arquivo de Correção

        [FieldFixedLength(1)]
        public string Campo3;

        /// Versão do Layout do Arquivo de Processamento        

        [FieldFixedLength(10)]
        public string Campo4;

        /// Espaços EM BRANCO   

        [FieldFixedLength(326)]
        public string Campo5;

        /// Sequencial de Registro, a partir de 1, por arquivo ou seja: 1, 2, 3, 4, ..., n-1, n.
        /// 
        /// O último registro do arquivo deve ser o de totalização (9999).
        /// Os campos 6 e 7 de Registro 9999 devem conter o mesmo valor.

        [FieldFixedLength(5)]
        [FieldAlign(AlignMode.Right, '0')]
        public int Campo6;


    }
}
