global using CSPacket = DS_ServerClient.CSPacket;
global using SCPacket = DS_ServerClient.SCPacket;
