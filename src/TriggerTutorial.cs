/// <summary>
/// When a collider tagged Player1 enters this trigger, passes the stored message to the level
/// controller's TutorialTrigger, then disables this component.
/// </summary>
[System.Serializable]
public class TriggerTutorial : UnityEngine.MonoBehaviour
{
    public ControllerLivello controllerLivello;
    public string messaggio;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerEnter(UnityEngine.Collider other)
    {
        // Exact, case-sensitive tag match; any other collider is ignored.
        if (other.gameObject.tag == "Player1")
        {
            this.controllerLivello.TutorialTrigger(this.messaggio);
            this.enabled = false;
        }
    }
}
