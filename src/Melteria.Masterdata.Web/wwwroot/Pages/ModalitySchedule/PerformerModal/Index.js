// Saves the performer schedule dialog's fields through the HTTP API.
modalitySchedule.bindDialog('performer', 'performingPhysicianId', 'performerId');
