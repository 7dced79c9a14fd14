// Nomes que variam de arquivo para arquivo: cada um aponta para a classe que o contém.
global using TaxOneStoredProcedure = Obberel.DI.StoredProcedure;
global using GaldeZaStoredProcedure = Obberel.DI.StoredProcedure;
global using TaxOneTabelaTemporaria = Obberel.DI.TableAdapter;
global using GaldeZaTabelaTemporaria = Obberel.DI.TableAdapter;
global using DataConnection = TaxOne.Infra.BancoDeDados.DataConnection;
global using IDataConnectionFactory = TaxOne.Infra.BancoDeDados.IDataConnectionFactory;
