// Stand-in for the Dialogue System's Corgi Engine support (ConversationZone), not that library.
// A Corgi ButtonActivated zone that starts its conversation, with the player who entered as actor.
using MoreMountains.CorgiEngine;
using UnityEngine;

namespace PixelCrushers.DialogueSystem.CorgiEngineSupport
{
    public class ConversationZone : ButtonActivated
    {
        public string conversation;

        protected Transform _actor;

        protected override void OnTriggerEnter2D(Collider2D collider)
        {
            if (CheckConditions(collider)) _actor = collider.transform;
            base.OnTriggerEnter2D(collider);
        }

        public override void TriggerButtonAction()
        {
            if (!CheckNumberOfUses())
            {
                PromptError();
                return;
            }
            base.TriggerButtonAction();
            DialogueManager.StartConversation(conversation, _actor, transform);
        }
    }
}
