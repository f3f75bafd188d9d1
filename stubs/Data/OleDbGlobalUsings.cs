// Joins the OleDb stand-in (stubs/Data/OleDb.cs) to a project: these aliases outrank the original
// files' "using System.Data.OleDb;", so their OleDb names mean the stand-in's types.
global using OleDbConnection = OleDbStandIn.OleDbConnection;
global using OleDbCommand = OleDbStandIn.OleDbCommand;
global using OleDbDataReader = OleDbStandIn.OleDbDataReader;
global using OleDbDataAdapter = OleDbStandIn.OleDbDataAdapter;
global using OleDbType = OleDbStandIn.OleDbType;
global using OleDbSchemaGuid = OleDbStandIn.OleDbSchemaGuid;
