// Nomes que variam de arquivo para arquivo: cada um aponta para a classe que o contém.
global using TaxOne.Tipos;
// 004_GaldeZaEsocial abre MimeKit e OpenPop.Mime, que têm os dois um MessagePart: o serviço de e-mail devolve o do OpenPop.
global using MessagePart = OpenPop.Mime.MessagePart;
global using CamposFileHelper = GaldeZa.DI.Sped.Campos.CamposFileHelper;
global using TaxOneStoredProcedure = Obberel.DI.StoredProcedure;
global using GaldeZaStoredProcedure = Obberel.DI.StoredProcedure;
global using TaxOneTabelaTemporaria = Obberel.DI.TableAdapter;
global using GaldeZaTabelaTemporaria = Obberel.DI.TableAdapter;
global using DataObject = Obberel.DI.TableAdapter;
global using DataConnection = TaxOne.Infra.BancoDeDados.DataConnection;
global using IDataConnectionFactory = TaxOne.Infra.BancoDeDados.IDataConnectionFactory;
global using TaxOne.Tipos.Log;
global using GaldeZa.Ecf.UI;
// Fmt é chamado pelos arquivos que abrem GaldeZa.Tipos ou TaxOne.Tipos e pelos que abrem Obberel.Framework: um só, o de Obberel.Framework.
global using static Obberel.Framework.StringExtensions;
global using DBGaldeZa = GaldeZa.DI.DBTaxOne;
global using TOTipoImpostoEnum = GaldeZa.DI.Impostos.TipoImpostoEnum;
