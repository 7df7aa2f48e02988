// Stand-in for MoreMountains.Tools (the AI brain: AIBrain, AIState, AITransition, AIAction, AIDecision), not that library.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MoreMountains.Tools
{
    // An action initializes once, before its first use: on Start, or when its state is entered first if that comes sooner.
    public abstract class AIAction : MonoBehaviour
    {
        public bool ActionInProgress { get; set; }

        protected AIBrain _brain;
        protected bool _initialized;

        protected virtual void Start()
        {
            InitializeOnce();
        }

        protected void InitializeOnce()
        {
            if (_initialized) return;
            _initialized = true;
            _brain = GetComponentInParent<AIBrain>();
            Initialization();
        }

        protected virtual void Initialization() { }

        public abstract void PerformAction();

        public virtual void OnEnterState()
        {
            InitializeOnce();
            ActionInProgress = true;
        }

        public virtual void OnExitState()
        {
            ActionInProgress = false;
        }
    }

    public abstract class AIDecision : MonoBehaviour
    {
        public bool DecisionInProgress { get; set; }

        protected AIBrain _brain;
        protected bool _initialized;

        protected virtual void Start()
        {
            InitializeOnce();
        }

        protected void InitializeOnce()
        {
            if (_initialized) return;
            _initialized = true;
            _brain = GetComponentInParent<AIBrain>();
            Initialization();
        }

        public virtual void Initialization() { }

        public abstract bool Decide();

        public virtual void OnEnterState()
        {
            InitializeOnce();
            DecisionInProgress = true;
        }

        public virtual void OnExitState()
        {
            DecisionInProgress = false;
        }
    }

    [Serializable]
    public class AITransition
    {
        public AIDecision Decision;
        public string TrueState;
        public string FalseState;
    }

    [Serializable]
    public class AIState
    {
        public string StateName;
        public List<AIAction> Actions = new List<AIAction>();
        public List<AITransition> Transitions = new List<AITransition>();

        protected AIBrain _brain;

        public virtual void SetBrain(AIBrain brain)
        {
            _brain = brain;
        }

        public virtual void EnterState()
        {
            foreach (AIAction action in Actions) action.OnEnterState();
            foreach (AITransition transition in Transitions) transition.Decision?.OnEnterState();
        }

        public virtual void ExitState()
        {
            foreach (AIAction action in Actions) action.OnExitState();
            foreach (AITransition transition in Transitions) transition.Decision?.OnExitState();
        }

        public virtual void PerformActions()
        {
            foreach (AIAction action in Actions.ToArray())
            {
                if (action != null) action.PerformAction();
                else Debug.LogError("An action in " + _brain.gameObject.name + " is null.");
            }
        }

        // The first transition whose decision leads to a named state wins.
        public virtual void EvaluateTransitions()
        {
            foreach (AITransition transition in Transitions.ToArray())
            {
                if (transition.Decision == null) continue;
                string next = transition.Decision.Decide() ? transition.TrueState : transition.FalseState;
                if (!string.IsNullOrEmpty(next))
                {
                    _brain.TransitionToState(next);
                    return;
                }
            }
        }
    }

    // Each frame while BrainActive: the current state's actions run, then its transitions are evaluated.
    public class AIBrain : MonoBehaviour
    {
        public List<AIState> States = new List<AIState>();
        public AIState CurrentState { get; protected set; }
        public float TimeInThisState;
        public Transform Target;
        public bool BrainActive = true;

        protected virtual void Start()
        {
            ResetBrain();
        }

        protected virtual void Update()
        {
            // Here the actions run and the transitions are evaluated on every frame. The library's
            // brain can space them out with its ActionsFrequency and DecisionFrequency settings.
            if (!BrainActive || CurrentState == null) return;
            CurrentState.PerformActions();
            if (!BrainActive || CurrentState == null) return;
            CurrentState.EvaluateTransitions();
            TimeInThisState += Time.deltaTime;
        }

        public virtual void TransitionToState(string newStateName)
        {
            if (CurrentState != null)
            {
                if (newStateName == CurrentState.StateName) return;
                CurrentState.ExitState();
                TimeInThisState = 0f;
            }
            CurrentState = FindState(newStateName);
            CurrentState?.EnterState();
        }

        public virtual void ResetBrain()
        {
            if (CurrentState != null)
            {
                CurrentState.ExitState();
                TimeInThisState = 0f;
            }
            CurrentState = null;
            if (States.Count > 0)
            {
                foreach (AIState state in States) state.SetBrain(this);
                CurrentState = States[0];
                CurrentState.EnterState();
            }
        }

        protected AIState FindState(string stateName)
        {
            foreach (AIState state in States)
            {
                if (state.StateName == stateName) return state;
            }
            if (stateName != "") Debug.LogError("You're trying to transition to state '" + stateName + "' in " + gameObject.name + "'s AI Brain, but no state of this name exists. Make sure your states are named properly, and that your transitions states match existing states.");
            return null;
        }
    }
}
