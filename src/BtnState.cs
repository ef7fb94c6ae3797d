/// <summary>
/// Task button states; the values are the TaskState numbers stored for each mission.
/// </summary>
public enum BtnState { BtnGoFinish = 0, BtnCanGet = 1, BtnHadGet = 2 }
