using Obberel.DI.B1;
using Obberel.DI.B1.Helpers;
using Obberel.DI.B1.Documents;
using Obberel.DI.ExternalSource;
using Obberel.DI;
using GaldeZa.DI.DIA;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.LogTecnico;
using GaldeZa.DI.SISCOSERV.Modelos.Aquisicao;
using GaldeZa.DI.SISCOSERV.SiscoservRepositorio;
using GaldeZa.DI.Servicos;
using TaxOne.Tipos;
using static TaxOne.Tipos.Enums;
using SiscoserveVendaXsd = GaldeZa.DI.SISCOSERV.Modelos.Venda;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using GaldeZa.DI.SISCOSERV.Modelos.Venda;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls;

namespace GaldeZa.DI.SISCOSERV
{
    public class ServiceSiscoserv
    {
        private DateTime _dateStart, _dateEnd;

        public List<RegistroSiscoserv> GetNotaServico(int entidadeId, DateTime docDateStart, DateTime docDanteEnd, string cardCode, DateTime docVencimentoStart, DateTime docVencimentoEnd, bool venda)
        {
            if (docVencimentoStart != DateTime.MinValue && docVencimentoEnd != DateTime.MinValue)
            {
                _dateStart = docVencimentoStart;
                _dateEnd = docVencimentoEnd;
            }
            else
            {
                _dateStart = docDateStart;
                _dateEnd = docDanteEnd;
            }

            if (string.IsNullOrEmpty(DBTaxOne.GetByKey<Entidade>(entidadeId).CompanyDb))
            {
                throw new Exception("A Entidade não pode ficar em branco.");
            }
            var siscoservDbRepositorio = new SiscoservRepositorio.SiscoservRepositorio();
            var entidade = DBTaxOne.GetByKey<Entidade>(entidadeId);
            RegTypeLoteEnum regTypeLoteEnum = venda ? RegTypeLoteEnum.Venda : RegTypeLoteEnum.Aquisicao;
            siscoservDbRepositorio.ObterTodasAsNotas(new SiscoserveParametro(regTypeLoteEnum) { Entidade = entidade, DataInicial = _dateStart, DataFinal = _dateEnd, CardCode = cardCode });
            return siscoservDbRepositorio.RegistrosSicoserv;
        }

        public List<PedidoSiscoserv> GetPedidoVenda(int entidadeId, DateTime dataInicio, DateTime dataTermino, bool venda)
        {
            var entidade = DBTaxOne.GetByKey<Entidade>(entidadeId);
            if (entidade.IsZeroOrNull())
            {
                throw new Exception("A Entidade não pode ficar em branco.");
            }

            var siscoservDbRepositorio = new SiscoservRepositorio.SiscoservRepositorio();
            RegTypeLoteEnum regTypeLoteEnum = venda ? RegTypeLoteEnum.Venda : RegTypeLoteEnum.Aquisicao;
            siscoservDbRepositorio.ObterTodosPedidosSiscoserv(new SiscoserveParametro(regTypeLoteEnum) {
                Entidade = entidade , DataInicial = dataInicio, DataFinal = dataTermino
            });
            var pedidoSiscoservs = siscoservDbRepositorio.PedidoSiscoservs;

            var pedidoSiscoserv = GetAllPedidos(entidadeId).Where(v => v.DateBegin >= dataInicio && v.DateEnd <= dataTermino);
            pedidoSiscoservs.RemoveAll(m => pedidoSiscoserv.Any(v => m.EntidadeId == v.EntidadeId && 
                                                                     m.NumeroFatura == v.NumeroFatura && 
                                                                     m.NumeroRvsEmpresa == v.NumeroRvsEmpresa));
            return pedidoSiscoservs;
        }

        public List<PedidoSiscoserv> GetAllPedidos(int entidadeId)
        {
            return DBTaxOne.GetAll<PedidoSiscoserv>(new KeyValuePair<string, object>(PedidoSiscoserv.FieldsName.EntidadeId, entidadeId));
        }

        private static LoteSiscoserv ObterOuSalvarLote(int entidadeId, string loteSelecionado, bool venda, TypeFileLoteEnum typeFileLote)
        {
            var lote = string.IsNullOrWhiteSpace(loteSelecionado) ? DBTaxOne.CreateObject<LoteSiscoserv>() : DBTaxOne.GetByKey<LoteSiscoserv>(loteSelecionado.To<int>());
            lote.EntidadeId = entidadeId;
            lote.TypeLote = venda ? RegTypeLoteEnum.Venda.To<int>() : RegTypeLoteEnum.Aquisicao.To<int>();
            lote.TypeFileLoteEnum = typeFileLote;
            lote.Name =
               $"{typeFileLote.GetDescription()}INC{DateTime.Now.ToString(format: "yyyyMMddHHmm")}{loteSelecionado}.zip";
            DBTaxOne.Save(lote);
            return lote;
        }

        public void FillLoteByRvs(int entidadeId, List<RegistroSiscoserv> list, string loteSelecionado, bool venda, 
            TypeFileLoteEnum typeFileLote)
        {
            var lote = ObterOuSalvarLote(entidadeId, loteSelecionado, venda, typeFileLote);
            foreach (var registroSiscoserv in list)
            {
                registroSiscoserv.LoteId = lote.Id;
                registroSiscoserv.CodigoMoeda = GetCodigoMoeda(registroSiscoserv.Moeda);
                registroSiscoserv.ModoPrestacao = registroSiscoserv.ModoPrestacao;
                registroSiscoserv.Add();
            }
        }
        
        private string GetCodigoNbs(string codigoItem)
        {
            var codigoServico = DBTaxOne.GetAll<CodigoServico>(new KeyValuePair<string, object>(
                CodigoServico.FieldsName.ItemCode, codigoItem ) ).FirstOrDefault();
            if ( codigoServico == null || codigoServico.CodigoNBS == 0 )
            {
                new Log().Message =
                    string.Format( format: "Não foi encontrado configuração do Codigo NBS para o Item {0}", arg0: codigoItem );
                return string.Empty;
            }
            return codigoServico.CodigoNBS.ToString( CultureInfo.InvariantCulture );
        }

        private int GetCodigoMoeda(string docCur)
        {
            var confgMoedaSiscoserv = DBTaxOne.GetAll<ConfigMoedaSiscoserv>(new KeyValuePair<string, object>(
                ConfigMoedaSiscoserv.FieldsName.CurrCode, docCur)).FirstOrDefault();
            if (confgMoedaSiscoserv == null)
            {
                throw new Exception($"Não foi encontrado configuração para a Moeda {docCur}");
            }
            return confgMoedaSiscoserv.CodigoMoeda;
        }

        public void ProcessarLoteVenda(LoteSiscoserv lote, string path,
            List<RegistroSiscoserv> registroSiscoservs, List<PedidoSiscoserv> pedidoSiscoservs)
        {
            var dataAtual = DateTime.Now;
            var nomeArquivo = lote.Name;
            if (registroSiscoservs.Count > 0)
            {
                var dIWS = new XmlSerializer<IncluirRVS>();
                var endereco = Path.Combine(path, nomeArquivo);
                lote.TypeFileLoteEnum = TypeFileLoteEnum.RVS;
                if (File.Exists(endereco))
                {
                    File.Delete(endereco);
                }
                using (var zip = new Ionic.Zip.ZipFile(endereco))
                {
                    foreach (var siscoservNotaServico in registroSiscoservs)
                    {
                        siscoservNotaServico.ArchiveName = $"{nomeArquivo.Substring(0, lote.Name.Count() - 4)}{siscoservNotaServico.Number}.xml";
                        siscoservNotaServico.Update();

                        var incluirRvs = GetIncRvs(siscoservNotaServico);
                        var xml = dIWS.Serialize(incluirRvs);
                        zip.AddEntry(siscoservNotaServico.ArchiveName, xml);
                    }
                    zip.Save();
                }
            }

            if (pedidoSiscoservs.Count > 0)
            {
                var dIWS = new XmlSerializer<InclusaoFatura>();
                string nomePedido = TypeFileLoteEnum.RF.GetDescription() + nomeArquivo.Substring(3, nomeArquivo.Count() - 3);
                var endereco = Path.Combine(path, nomePedido);
                lote.TypeFileLoteEnum = TypeFileLoteEnum.RF;
                if (File.Exists(endereco))
                {
                    File.Delete(endereco);
                }
                using (var zip = new Ionic.Zip.ZipFile(endereco))
                {
                    //1 requisição = 1 pedido
                    foreach (var pedido in pedidoSiscoservs)
                    {
                        pedido.ArchiveName = $"{nomePedido.Substring(0, nomePedido.Count() - 4)}{pedido.NumeroRvsEmpresa}.xml";
                        pedido.ZipArchiveName = nomePedido;
                        pedido.Update();

                        var incluirRvs = GetPedido(pedido);
                        var xml = dIWS.Serialize(incluirRvs);
                        zip.AddEntry(pedido.ArchiveName, xml);
                    }
                    zip.Save();
                }
            }

            lote.StatusEnum = StatusLoteEnum.Processed;
            lote.ProcessDate = dataAtual;
            lote.Update();
        }

        public void ProcessarLoteAquisicao(LoteSiscoserv lote, string path, List<RegistroSiscoserv> registroSiscoservs, List<PedidoSiscoserv> pedidoSiscoservs)
        {
            var dataAtual = DateTime.Now;
            var nomeArquivo = lote.Name;
            if (registroSiscoservs.Count > 0)
            {
                var dIWS = new XmlSerializer<IncluirRAS>();
                var endereco = Path.Combine(path, nomeArquivo);
                lote.Name = nomeArquivo;
                lote.TypeFileLoteEnum = TypeFileLoteEnum.RAS;
                if (File.Exists(endereco))
                {
                    File.Delete(endereco);
                }
                using (var zip = new Ionic.Zip.ZipFile(endereco))
                {
                    foreach (var siscoservNotaServico in registroSiscoservs)
                    {
                        siscoservNotaServico.ArchiveName = $"{nomeArquivo.Substring(0, lote.Name.Count() - 4)}{siscoservNotaServico.Number}.xml";
                        siscoservNotaServico.Update();

                        var incluirRas = GetIncRas(siscoservNotaServico);
                        var xml = dIWS.Serialize(incluirRas);
                        zip.AddEntry(siscoservNotaServico.ArchiveName, xml);
                    }
                    zip.Save();
                }
            }

            if (pedidoSiscoservs.Count > 0)
            {
                
                string nomePagamento = TypeFileLoteEnum.RP.GetDescription() + nomeArquivo.Substring(3, nomeArquivo.Count() - 3);
                var dIWS = new XmlSerializer<InclusaoPagamento>();
                var endereco = Path.Combine(path, nomePagamento);
                if (File.Exists(endereco))
                {
                    File.Delete(endereco);
                }
                using (var zip = new Ionic.Zip.ZipFile(endereco))
                {
                    foreach (var pedido in pedidoSiscoservs)
                    {
                        pedido.ArchiveName = $"{nomePagamento.Substring(0, nomePagamento.Count() - 4)}{pedido.NumeroRvsEmpresa}.xml";
                        pedido.ZipArchiveName = nomePagamento;
                        pedido.Update();
                        var inclusaoPagamento = GetPagamento(pedido);
                        var xml = dIWS.Serialize(inclusaoPagamento);
                        zip.AddEntry(pedido.ArchiveName, xml);
                    }
                    zip.Save();
                }
            }

            lote.StatusEnum = StatusLoteEnum.Processed;
            lote.ProcessDate = dataAtual;
            lote.Update();
        }

        private IncluirRVS GetIncRvs(RegistroSiscoserv reg)
        {
            return new IncluirRVS
            {
                NumeroRVSEmpresa = reg.Serial,
                NomeAdquirente = reg.CardName,
                EnderecoAdquirente = reg.Address,
                CodigoPaisAdquirente = reg.CountryCode,
                IdentificadorFiscal = new SiscoserveVendaXsd.tcIdentificadorFiscal
                {
                    Item = reg.Nif
                },
                TipoVinculacao = reg.TipoVinculacao,
                Operacao = ObterOperacaoVenda(reg),
                CodigoMoeda = reg.CodigoMoeda
            };
        }

        private SiscoserveVendaXsd.tcOperacao[] ObterOperacaoVenda(RegistroSiscoserv reg)
        {
            return reg.Items.Select(item => new SiscoserveVendaXsd.tcOperacao
            {
                NumeroOperacaoEmpresa = reg.DocEntry.ToString(CultureInfo.InvariantCulture),
                CodigoNbs = GetCodigoNbs(item.ItemCode),
                CodigoPaisDestino = reg.CountryCode,
                ModoPrestacao = reg.ModoPrestacao,
                DataInicio = reg.DateBegin,
                DataConclusao = reg.DateEnd,
                Valor = decimal.Round(item.Valor, 2),
            }).ToArray();
        }

        private GaldeZa.DI.SISCOSERV.Modelos.Aquisicao.IncluirRAS GetIncRas(RegistroSiscoserv reg)
        {
            return new GaldeZa.DI.SISCOSERV.Modelos.Aquisicao.IncluirRAS
            {
                NumeroRASEmpresa = reg.Serial,
                NomeVendedor = reg.CardName,
                EnderecoVendedor = reg.Address,
                CodigoPaisVendedor = reg.CountryCode,
                IdentificadorFiscal = new GaldeZa.DI.SISCOSERV.Modelos.Aquisicao.tcIdentificadorFiscal
                {
                    Item = reg.Nif,
                },
                TipoVinculacao = reg.TipoVinculacao,
                TipoVinculacaoSpecified = true,
                Operacao = ObterOperacao(reg),
                InfoComplementar = reg.Nif,
                CodigoMoeda = reg.CodigoMoeda
            };
        }

        private GaldeZa.DI.SISCOSERV.Modelos.Aquisicao.tcOperacao[] ObterOperacao(RegistroSiscoserv reg)
        {
            return reg.Items.Select(c => new GaldeZa.DI.SISCOSERV.Modelos.Aquisicao.tcOperacao
            {
                NumeroOperacaoEmpresa = reg.DocEntry.ToString(CultureInfo.InvariantCulture),
                CodigoNbs = GetCodigoNbs(c.ItemCode),
                CodigoPaisDestino = reg.CountryCode,
                ModoPrestacao = reg.ModoPrestacao,
                DataInicio = reg.DateBegin,
                DataConclusao = reg.DateEnd,
                Valor = decimal.Round(c.Valor, 2),
            }).ToArray();
        }

        private static InclusaoFatura GetPedido(PedidoSiscoserv siscoserv)
        {
            var pedido = new InclusaoFatura();
            pedido.NumeroRVSEmpresa = siscoserv.NumeroRvsEmpresa.ToString(CultureInfo.InvariantCulture);
            pedido.IdFaturaEmpresa = siscoserv.IdFaturaEmpresa.ToString(CultureInfo.InvariantCulture);
            pedido.NumeroFatura = siscoserv.NumeroFatura.ToString(CultureInfo.InvariantCulture);
            pedido.DataFatura = siscoserv.DataFatura;
            pedido.ItemFatura = new tcItemFatura[]{new tcItemFatura(){
                IdItemFaturaEmpresa = siscoserv.Id.To<string>(),
                NumeroOperacaoEmpresa = siscoserv.NumeroOperacaoEmpresa.ToString( CultureInfo.InvariantCulture ),
                ValorFaturado = siscoserv.ValorFaturado
            }};
            return pedido;
        }

        private static GaldeZa.DI.SISCOSERV.Modelos.Aquisicao.InclusaoPagamento GetPagamento(PedidoSiscoserv siscoserv)
        {
            var pagamento = new GaldeZa.DI.SISCOSERV.Modelos.Aquisicao.InclusaoPagamento();
            pagamento.NumeroRASEmpresa = siscoserv.NumeroRvsEmpresa.ToString(CultureInfo.InvariantCulture);
            pagamento.IdPagamentoEmpresa = siscoserv.IdFaturaEmpresa.ToString(CultureInfo.InvariantCulture);
            pagamento.NumeroPagamento = siscoserv.NumeroFatura.ToString(CultureInfo.InvariantCulture);
            pagamento.DataPagamento = siscoserv.DataFatura;
            pagamento.ItemPagamento = new GaldeZa.DI.SISCOSERV.Modelos.Aquisicao.tcItemPagamento[]{new GaldeZa.DI.SISCOSERV.Modelos.Aquisicao.tcItemPagamento{
                NumeroOperacaoEmpresa = siscoserv.NumeroOperacaoEmpresa.ToString( CultureInfo.InvariantCulture ),
                ValorPago = siscoserv.ValorFaturado,
                ValorPagoRecMantidoExt = siscoserv.ValorFaturado,
                ValorPagoRecMantidoExtSpecified = true
            }};
            return pagamento;
        }

        public void DeleteLote(LoteSiscoserv lote)
        {
            if (lote == null)
            {
                return;
            }

            var pagRecs = GetPagRecByLote(lote.Id);
            var nfss = GetNfsByLote(lote.Id);
            var pedidos = GetNfsBPedido(lote.Id);
            foreach (var pagRec in pagRecs)
            {
                pagRec.Remove();
            }
            foreach (var nfs in nfss)
            {
                nfs.Remove();
            }
            foreach (var pedido in pedidos)
            {
                pedido.StateRecord = eState.ToRemove;
                pedido.Remove();
            }
            lote.Remove();
        }

        public List<Obberel.DI.B1.Administrations.Currency> GetAllCurrency(int entidadeId)
        {
            var entidade = DBTaxOne.GetByKey<Entidade>(entidadeId, "Entidade");
            return B1Helper.GetAll<Obberel.DI.B1.Administrations.Currency>(entidade.CompanyDb);
        }

        public List<LoteSiscoserv> GetLote(int pvenda, int pstatus, int entidadeId)
        {
            return DBTaxOne.GetAll<LoteSiscoserv>(new KeyValuePair<string, object>(LoteSiscoserv.FieldsName.StatusId, pstatus),
                new KeyValuePair<string, object>(LoteSiscoserv.FieldsName.TypeLote, pvenda),
                new KeyValuePair<string, object>(LoteSiscoserv.FieldsName.EntidadeId, entidadeId));
        }

        public List<RegistroSiscoserv> GetPagRecByLote(int loteId)
        {
            var registroSiscoservs = DBTaxOne.GetAll<RegistroSiscoserv>(
                new KeyValuePair<string, object>(RegistroSiscoserv.FieldsName.LoteId, loteId),
                new KeyValuePair<string, object>(RegistroSiscoserv.FieldsName.TypeId, RegTypeEnum.PagRec.To<int>()));
            registroSiscoservs.ForEach(c => c.Items = DBTaxOne.GetAll<ItemRegistroSiscoserv>(
                    new KeyValuePair<string, object>(ItemRegistroSiscoserv.FieldsName.IdRegistro, c.Id)));
            return registroSiscoservs;
        }

        public List<RegistroSiscoserv> GetNfsByLote(int loteId)
        {
            var registroSiscoservs = DBTaxOne.GetAll<RegistroSiscoserv>(
                new KeyValuePair<string, object>(RegistroSiscoserv.FieldsName.LoteId, loteId),
                new KeyValuePair<string, object>(RegistroSiscoserv.FieldsName.TypeId, RegTypeEnum.NFS.To<int>()));
            registroSiscoservs.ForEach(c => c.Items = DBTaxOne.GetAll<ItemRegistroSiscoserv>(
                    new KeyValuePair<string, object>(ItemRegistroSiscoserv.FieldsName.IdRegistro, c.Id)));
            return registroSiscoservs;
        }

        public List<PedidoSiscoserv> GetNfsBPedido(int loteId)
        {
            return DBTaxOne.GetAll<PedidoSiscoserv>(
                new KeyValuePair<string, object>(PedidoSiscoserv.FieldsName.LoteId, loteId),
                new KeyValuePair<string, object>(PedidoSiscoserv.FieldsName.TypeId, RegTypeEnum.Pedido.To<int>()));
        }

        public void PreencherLotePorPedido(int entidadeId, List<PedidoSiscoserv> pedidoSiscoservs,
            string loteSelecionado, bool venda, TypeFileLoteEnum typeFileLote)
        {
            var lote = ObterOuSalvarLote(entidadeId, loteSelecionado, venda, typeFileLote);
            foreach (var pedido in pedidoSiscoservs)
            {
                pedido.LoteId = lote.Id;
                pedido.Add();
            }
        }
    }
}
