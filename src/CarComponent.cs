using UnityEngine;

/// <summary>
/// A part on the car other than its tyres. MyCarControler and EnemyControler call control() every
/// physics step.
/// </summary>
public class CarComponent
{
    public int typeId;
    public string name;
    public GameObject part;

    public CarComponent(int typeId0, string name0, GameObject part0)
    {
        typeId = typeId0;
        name = name0;
        part = part0;
    }

    public void control()
    {
        //引导暂停战斗时零件不工作
        if (BattleControlCenter.myGameState == BattleControlCenter.GameState.pauseState)
        {
            return;
        }
        string kind = MyGameData.getKindByTypeId(typeId);
        if (kind == "2")
        {
            //配件: 战斗按钮按下一次, 动作播放一次
            MybuttonControl button;
            if (GameLogicControl.getInstance().getbuttonDictionary().TryGetValue(name, out button) && button.isButtonPressedForOnce())
            {
                part.animation.Play("Take 001");
            }
        }
        else if (kind == "3")
        {
            //武器: 敌人在3米以内时持续伤害
            if (Vector3.Distance(part.transform.position, AssembleCenter.enemy.transform.position) < 3)
            {
                MyGlobal.enemy_hp -= 10 * Time.fixedDeltaTime;
            }
        }
    }
}
