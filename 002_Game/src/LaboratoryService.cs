/*
 * Keeps the client's copy of the laboratory state and wraps the LabResource calls. On success, the
 * spending calls (AddPremium, AddBoost, AbsorbResearch, AddSimple) first apply the reply to the
 * wallet. Apply then stores the reply, and the caller gets the new state. List and AddSimple also
 * rebuild the "Laboratory" badge update points from each research's remaining time. Errors go
 * straight to onError, and the stored state does not change.
 */
using BattleMechs.Client;
using BattleMechs.Client.Message;
using Game.Core;
using System.Collections.Generic;

public class LaboratoryService : Service
{
    /// <summary>
    /// Null until the first Apply; laboratoryState starts as an empty message.
    /// </summary>
    public LaboratoryMessage prevLaboratoryState;
    public LaboratoryMessage laboratoryState = new LaboratoryMessage();
    
    public override void Begin()
    {
    }
    
    public override void End()
    {
    }
    
    public Holder AddPremium(int price, System.Action<LaboratoryMessage> onSuccess, 
                             ErrorCallback onError, string source)
    {
        return RestApiClient.LabResource.AddPremium(price, source, (list)  =>
            {
                MenuContext.Wallet.Apply(list);
                
                // The wallet is updated before the state is stored, so by the time onSuccess runs
                // both reflect the reply.
                Apply(list);
                
                onSuccess(this.laboratoryState);
            }, onError);
    }
    
    public Holder AddBoost(long researchId, System.Action<LaboratoryMessage> onSuccess, 
                           ErrorCallback onError, string source)
    {
        return RestApiClient.LabResource.Boost(researchId, source, (list) =>
            {
                MenuContext.Wallet.Apply(list);
                
                Apply(list);
                
                onSuccess(this.laboratoryState);
            }, onError);
    }
    
    public Holder AbsorbResearch(long researchId, 
                                 System.Action<LaboratoryMessage> onSuccess, ErrorCallback onError)
    {   
        return RestApiClient.LabResource.Absorb(researchId, (list) =>
            {
                MenuContext.Wallet.Apply(list);
                
                Apply(list);
                
                onSuccess(this.laboratoryState);
            }, onError);
    }
    
    public void Apply(LaboratoryMessage laboratoryMessage)
    {
        // The current state moves into prevLaboratoryState before being replaced, so callers can
        // compare the two snapshots.
        this.prevLaboratoryState = this.laboratoryState;
        laboratoryState = laboratoryMessage;
    }
    
    public Holder List(System.Action<LaboratoryMessage> onSuccess, ErrorCallback onError)
    {
        return RestApiClient.LabResource.GetLab((list) =>
        {
            Apply(list);

            RestartBadgeSheduledUpdates(list);
            
            onSuccess(this.laboratoryState);
        }, onError);
    }

    public Holder AddSimple(int price, System.Action<LaboratoryMessage> onSuccess, 
                            ErrorCallback onError, string source)
    {
        return RestApiClient.LabResource.AddSimple(price, source, (list) =>
        {
            MenuContext.Wallet.Apply(list);
            
            Apply(list);

            RestartBadgeSheduledUpdates(list);
            
            onSuccess(this.laboratoryState);
        }, onError);
    }

    private void RestartBadgeSheduledUpdates(LaboratoryMessage list)
    {
        // Clears the old "Laboratory" points first, so repeated calls replace points instead of
        // piling them up.
        MenuContext.BadgesUpdateService.RemoveUpdatePoints("Laboratory");

        var researches = new List<ResearchInfo>(list.researches);
        
        for (int i = 0; i < researches.Count; i++)
        {
            // remainingTime is divided by 1000 to get the point value; for example 90000 becomes
            // 90f.
            MenuContext.BadgesUpdateService.AddUpdatePoint(researches[ i ].remainingTime / 1000f, "Laboratory");
        }
    }
}
