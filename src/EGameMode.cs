public enum EGameMode { NormalGame, EndlessGame }
