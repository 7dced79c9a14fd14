/*
 * Loads the reference data and movements that the contributions bookkeeping store works from:
 * measurement units, participants, items, accountants and movements. The movements are loaded
 * under either a cash or an accrual regime, and establishments with no activity are dropped. The
 * methods share state through the class properties (Movimentos, Estabelecimentos, Items,
 * F100Records, Participantes, CodigoDosEstabelecimentos), so call order matters. LoadUnidades
 * enumerates Movimentos, Estabelecimentos and Items, so those must already be filled.
 * RemoveEstabelecimentosSemMovimento rewrites CodigoDosEstabelecimentos, which the later
 * per-establishment loaders read.
 */
using FileHelpers;
using LinqToDB;
using GaldeZa.DI.PisCofins;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.Dominio.CBS_NT_2025005.CBS_Valores_Implantados;
using GaldeZa.Infra.BancoDeDados;
using GaldeZa.Infra.ConceitoDeConta;
using GaldeZa.Infra.Diversos;
using GaldeZa.Infra.DiversosIVA;
using GaldeZa.Tipos.Log;
using GaldeZa.Topo.Configuracoes;
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.IBS.ConceitoConta;
using GaldeZa.DI.PisCofins.Query;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Models.IBS;
using GaldeZa.DI.Sped.NfseNacional;
using GaldeZa.DI.Sped.Parametrizacoes;
using GaldeZa.DI.Sped.Parametrizacoes.Entities;
using GaldeZa.Infra.Log;
using Registro0205 = GaldeZa.DI.EFDContribuicoes.Bloco0.Registro0205;

namespace GaldeZa.DI.EFDContribuicoes;

public partial class ContribStore : IContribStore
{
    /// <summary>
    /// Builds the unit list in three steps. First come units seen in movements, grouped per entity
    /// and unit. Then the unit of every item is added once per establishment. Finally descriptions
    /// are replaced with those from the unit repository, and the result is de-duplicated.
    /// </summary>
    private void LoadUnidades()
    {
        _log.Info("Inicio do Carregamento das Unidades"); 
        
        // Unidades is appended to and never cleared, so a second call adds the same units again.
        if (Unidades == null)
        {
            Unidades = new List<Unidade>();
        }

        var allUnidades = new List<Unidade>();
        // Grouping uses the raw UnitMsr, so " kg" and "KG" for entity 1 form two groups. Both
        // become code "KG", and the final GroupBy collapses them into one entry.
        var unidadesMercadorias = Movimentos
            .SomenteSemModelos(_modelosQueNaoPossuiemUnidades)
            .SomenteSituacoesDiferentes(_situacaoDocumentosCancelados)
            .SomenteSemCfops(ConstsPisCofins.CfopFornecimentoEnergia)
            .GroupBy(x => new { x.Entidade, x.UnitMsr })
            .Select(c => new Unidade
            {
                EstabelecimentoId = c.Key.Entidade,
                Codigo = c.Key.UnitMsr.Trim().ToUpper(),
                Descricao = $"UNIDADE {c.Key.UnitMsr.Trim().ToUpper()}"
            })
            .ToList();

        allUnidades.AddRange(unidadesMercadorias);
        
        foreach (var estabelecimento in Estabelecimentos)
        {
            // Each item's unit is paired with every establishment, whether or not that
            // establishment moved the item. For example, 3 establishments and 10 items give 30
            // entries before de-duplication.
            var unidadesItems = Items
                .Select(c => new Unidade
                {
                    EstabelecimentoId = estabelecimento.Codigo,
                    Codigo = c.Unidade.Trim().ToUpper(),
                    Descricao = $"UNIDADE {c.Unidade.Trim().ToUpper()}"
                }).ToList();
            
            allUnidades.AddRange(unidadesItems);
        }
        var unidadeRepositorio = new UnidadeRepositorio();

        List<Unidade> unidadesSap = new List<Unidade>();

        foreach (var entidade in Estabelecimentos)
        {
            unidadesSap.AddRange(unidadeRepositorio.GetAll(entidade.Codigo));
        }
        
        // Grouping is by Codigo only, so the first repository description for a code is applied to
        // that code in every establishment.
        var unidadesSapGrouped = unidadesSap.GroupBy(u => u.Codigo);

        foreach (var unidadeSap in unidadesSapGrouped)
        {
            // Matching is exact, so a repository code that differs in case or spacing from the
            // trimmed upper-case code leaves the generated "UNIDADE X" description in place.
            allUnidades
                .Where(u => u.Codigo == unidadeSap.Key)
                .ToList()
                .ForEach(u => u.Descricao = unidadeSap.First().Descricao);
        }
        
        // After the overwrite, entries with the same code share one description, so this keeps a
        // single unit per establishment and code.
        Unidades.AddRange(allUnidades.GroupBy(c => new {c.EstabelecimentoId, c.Codigo, c.Descricao}).Select(c => c.First()));
       
        _log.InfoFormat("Fim do Carregamento das Unidades : Linhas {0}", Unidades.Count);
    }

    private void LoadParticipantes()
    {
        _log.Info("Inicio do Carregamento dos Participantes");

        // Outside the cash regime, participants are refreshed and the F100 participant codes are
        // filled in. In the cash regime only the count is logged.
        if (!IsRegimeCaixa())
        {
            _participanteRepository
                .AtualizarParticipantesContrib(CodigoDosEstabelecimentos, Entidade, DataInicio, DataFinal);

            UpdateCodigoParticipanteF100Records();
        }

        _log.InfoFormat($"Tratamento de Parceiros sem movimento");
        _log.InfoFormat("Fim do Carregamento dos Participantes : Linhas {0}", Participantes.Count());
    }

    /// <summary>
    /// Copies participant codes onto F100 records by name. Only records from establishments flagged
    /// OrigemDocumento are used, grouped by CardName. Records with an empty name, or with no
    /// participant of that name, keep their current CardCode.
    /// </summary>
    private void UpdateCodigoParticipanteF100Records()
    {
        if (F100Records == null || !F100Records.Any())
        {
            return;
        }

        var idsEstabelecimentosValidos = Estabelecimentos
            .Where(x => x.OrigemDocumento)
            .Select(x => x.Codigo)
            .ToArray();

        if (!idsEstabelecimentosValidos.Any())
        {
            return;
        }

        var records = F100Records
            .Where(c => idsEstabelecimentosValidos.Contains(c.EntidadeId))
            .GroupBy(c => c.CardName)
            .ToList();
        
        var cardNames = records
            .Select(x => x.Key)
            .Where(x => !string.IsNullOrEmpty(x))
            .ToArray();

        if (!cardNames.Any())
        {
            return;
        }

        // Participantes is enumerated once and narrowed to the names in use, so the per-group
        // lookup below scans only this short list.
        var participantes = Participantes
            .ToList()
            .Where(x => cardNames.Contains(x.Nome))
            .ToList();

        foreach (var f100PorCodigo in records)
        {
            // If two participants share a name, the first one found supplies the code.
            var participante = participantes.FirstOrDefault(x => x.Nome == f100PorCodigo.Key);

            if (participante == null)
            {
                continue;
            }

            foreach (var record in f100PorCodigo)
            {
                record.CardCode = participante.Codigo;
            }
        }
    }
    
    private void LoadItems()
    {
        _log.Info("Inicio do Carregamento dos Items");

        // Replaces a null F100Records with an empty list so later steps can enumerate it safely.
        if (F100Records == null)
        {
            F100Records = new List<PisCofinsF100>();
        }

        // The item refresh and the 0205 load run before Items is materialised from ConverterItems.
        _itemRepository.AtualizarItens(CodigoDosEstabelecimentos, Entidade);
        LoadAlteracaoItem0205();

        Items = ConverterItems.ToList();
        // When the flag is off, ItemsNaoListadosRegistro0200 keeps whatever value it already had.
        if (ContribuicaoPrevidenciariaReceitaBruta)
        {
            ItemsNaoListadosRegistro0200 = ItensNaoListadosRegistro0200.ToList();
        }

        _log.InfoFormat("Fim do Carregamento das Itens : Linhas {0}", Items.Count);
    }

    private void LoadContadores()
    {
        // Keeps one accountant per CRC (the first returned). An empty result throws, which stops
        // the whole load.
        Contabilistas = _estabelecimentoRepositorio
            .GetContadoresByEstabelecimento(CodigoDosEstabelecimentos)
            .GroupBy(x => x.Crc)
            .Select(x => x.First())
            .ToList();

        if (!Contabilistas.Any()) 
            throw new Exception("Não encontrado contadores configurados na(s) entidades(s)");
    }
    
    /// <summary>
    /// An establishment is kept if it appears in Movimentos, MovimentosF550PorLCM or
    /// ConsolidacaoContabil. It is also kept if it is the main entity (EntidadeId), is kept in the
    /// head office's bookkeeping, or has F100, F120 or cash-revenue records.
    /// </summary>
    private void RemoveEstabelecimentosSemMovimento()
    {
        // Null lists are replaced with empty ones so the RemoveAll lambdas below can call Any on
        // them.
        if (F100Records == null)
        {
            F100Records = new List<PisCofinsF100>();
        }

        if (F120Records == null)
        {
            F120Records = new List<PisCofinsF120>();
        }

        if (MovimentoReceitaCaixa == null)
        {
            MovimentoReceitaCaixa = new List<MovimentoReceitaCaixa>();
        }

        var entidadesComMovimentoF550 = MovimentosF550PorLCM.GroupBy(c => c.Entidade).Select(c => c.Key).ToList();
        var entidadesComMovimentoF100 =  Movimentos.GroupBy(x => x.Entidade).Select(c => c.Key).ToList();
        var entidadesComMovimentoF600 = ConsolidacaoContabil.GroupBy(c => c.EntidadeId).Select(c => c.Key).ToList();
            
        var codigosEstabelecimentos = entidadesComMovimentoF100
            .Union(entidadesComMovimentoF550)
            .Union(entidadesComMovimentoF600)
            .ToArray();
        
        // Example: establishments 1, 2 and 3, EntidadeId 1, with movement only for 2.
        // Establishment 3 becomes a candidate for removal, but it stays if any F120 record has
        // EntidadeId 3.
        var estabelecimentosSemMovimento = Estabelecimentos
            .Where(c => codigosEstabelecimentos.All(m => m != c.Codigo) && c.Codigo != EntidadeId && !c.EscrituracaoMatrizContribuicoes)
            .ToList();

        estabelecimentosSemMovimento.RemoveAll(i => F100Records.Any(f => f.EntidadeId == i.Codigo));
        estabelecimentosSemMovimento.RemoveAll(i => F120Records.Any(f => f.EntidadeId == i.Codigo));
        estabelecimentosSemMovimento.RemoveAll(i => MovimentoReceitaCaixa.Any(f => f.EntidadeId == i.Codigo));

        Estabelecimentos.RemoveAll(r => estabelecimentosSemMovimento.Any(i => i.Codigo == r.Codigo));

        // Recomputed so that later loaders see only the remaining establishments.
        CodigoDosEstabelecimentos = Estabelecimentos.Select(x => x.Codigo).ToArray();
    }
    
    private void LoadMovimentos()
    {
        _log.Info("Inicio do Carregamento dos Movimentos");

        if (IsRegimeCaixa())
        {
            LoadMovimentoCaixa();
        }
        else
        {
            LoadMovimentoCompetencia();
        }

        // This counts movement lines, not distinct documents; selecting DocEntry does not
        // de-duplicate.
        var qtde = Movimentos.Select(x => x.DocEntry).Count();

        _log.InfoFormat("Fim do Carregamento dos Movimentos : Total de Linhas [{0}]", qtde);
    }

    private void LoadMovimentoCaixa()
    {
        AtualizarMovimentos();

        // Establishments kept in the head office's bookkeeping get no cash revenue or
        // consolidation load of their own.
        var filtrarMovimentosPorEstabelecimento = Estabelecimentos
            .Where(c => !c.EscrituracaoMatrizContribuicoes)
            .ToList();

        foreach (var estabelecimento in filtrarMovimentosPorEstabelecimento)
        {
            LoadMovimentoReceitaCaixa(estabelecimento);
            CarregarConsolidacaoContabil(estabelecimento);
        }

        // With no eligible establishment, all block M, F and 1800 loads are skipped.
        if (!filtrarMovimentosPorEstabelecimento.Any())
        {
            return;
        }

        // These loaders take every remaining establishment, while F700 below takes only the
        // filtered establishments.
        LoadM200Records(CodigoDosEstabelecimentos);
        LoadM600Records(CodigoDosEstabelecimentos);
        CarregarRetencoesPisCofins();
        LoadF200Records(CodigoDosEstabelecimentos);
        LoadF525Records(CodigoDosEstabelecimentos);
        CarregarRegistrosF600(CodigoDosEstabelecimentos);
        LoadF700Records(filtrarMovimentosPorEstabelecimento.Select(x => x.Codigo).ToArray());

        CarregarMovimentos1800();
        DefinirRegistrosCriadosManualmentes();
        CarregarMovimentosRegistroM215_M615();
        CarregarMovimentosDevolucaoRegistrosM220_M620();
    }

    /// <summary>
    /// Returns a query table bound to a named database and table, adapting the qualifier to the
    /// database engine.
    /// </summary>
    protected ITable<T> ObterTabela<T>(
        DataConnection db,
        string nomeDoBanco,
        string tableName)
        where T : class
    {
        // On HANA the database name is applied as a schema. Otherwise it is applied as a database
        // name, and the nolock table hint is added.
        if (db.DbConnectionString.IsHana)
        {
            return db
                .GetTable<T>()
                .SchemaName(nomeDoBanco)
                .TableName(tableName);
        }

        return db
            .GetTable<T>()
            .DatabaseName(nomeDoBanco)
            .TableName(tableName)
            .With("nolock");
    }
}
