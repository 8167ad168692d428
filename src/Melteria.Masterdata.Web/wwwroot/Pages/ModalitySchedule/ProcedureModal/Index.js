// Saves the procedure schedule dialog's fields through the HTTP API.
modalitySchedule.bindDialog('procedure', 'serviceId', 'serviceId');
