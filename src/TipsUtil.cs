using UnityEngine;
using PathologicalGames;
/// <summary>
///提示工具类 用于提示框
/// </summary>
public class TipsUtil:MonoBehaviour
{
	
	public float time;
	public bool isAnim;
	/// <summary>
	/// 激活计时器
	/// </summary>
	private float activeTime;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// After the countdown, this branch repeats every frame until the object is disabled or
		// despawned.
		if(activeTime>0)
		{
			//计时
			activeTime-=Time.deltaTime;
		}else
		{
			//关闭组件 又两种关闭方式 1有动画的 2 没有动画的
			if(isAnim)
			{
				//动画停止
				this.transform.localPosition = new Vector3(0,100,0);
				// A zero-length tween restores full alpha at once, so the next spawn starts
				// visible.
				TweenAlpha.Begin(this.gameObject,0,1);
				//回收组件
				PoolManager.Pools["SkillCache"].Despawn(this.transform);
			}else
			{
			this.gameObject.SetActive(false);
			}
		}
	}
	private void OnEnable()
	{
		// Each enable restarts the timer and the rise and fade tweens, so pooled tips can be
		// reused.
		this.activeTime = time;
		if(isAnim)
		{
			//更新向上
			TweenPosition.Begin(this.gameObject,time,new Vector3(0,200,0));
			TweenAlpha.Begin(this.gameObject,time,0);
		}
		
	}
	
}
