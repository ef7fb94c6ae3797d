public enum EGameState { GSMain, GSSelect, GSGame, GSBattleSpace, GSEndless }
