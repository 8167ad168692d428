// Fills updateDto and documents from the form and its branch rows before it is posted, and gives
// the branch, city and document controls their work.
(function () {
    var form = document.getElementById('editForm');
    var template = document.getElementById('empty-branch-node');
    var branches = template.parentElement;
    var schema = template.getAttribute('data-branch-schema');
    template.hidden = true;
    document.getElementById('updateDto').hidden = true;
    document.getElementById('documents').hidden = true;

    function value(input) {
        return input.type === 'checkbox' ? input.checked : (input.value === '' ? null : input.value);
    }

    function readBranch(row) {
        var node = row.querySelector('.json-Of-the-node-branch');
        var branch = JSON.parse(node ? node.getAttribute('data-branch-json') : schema);
        var subs = row.querySelectorAll('#branch-building-sub');
        var city = row.querySelector('select.branch-select option');
        branch.NameAr = row.querySelector('#branch-name').value;
        branch.NameEn = row.querySelector('#branch-name-en').value;
        branch.PhoneNumber = row.querySelector('#branch-phone').value;
        branch.City = city ? { Id: city.value, Name: city.textContent } : branch.City;
        branch.AddressLine = row.querySelector('#branch-location').value;
        branch.BuildingNo = row.querySelector('#branch-building').value;
        branch.SubBuildingNo = subs[0].value;
        branch.ExtensionCode = subs[1].value;
        branch.ApprovalAdministratorNotes = row.querySelector('#medical-approval').value;
        // A row added from the template has no active box of its own: a new branch starts active.
        var active = row.querySelector('.branch-active');
        branch.IsActive = active ? active.checked : true;
        return branch;
    }

    form.addEventListener('submit', function () {
        var provider = { Id: new URLSearchParams(location.search).get('id') };
        var branchFields = {};
        Array.from(form.elements).forEach(function (input) {
            var match = /^(?:Model\.)?model\.(Branches\[0\]\.)?(\w+)$/.exec(input.name || "");
            if (match && input.type !== 'hidden') {
                (match[1] ? branchFields : provider)[match[2]] = value(input);
            }
        });
        provider.Branches = Array.from(branches.querySelectorAll(':scope > .singleBranch')).map(readBranch);
        if (provider.Branches.length) {
            // The first branch's fields at the top of the page win where they were changed.
            Object.keys(branchFields).forEach(function (name) {
                var input = form.querySelector('[name="Model.model.Branches[0].' + name + '"]');
                if (input.value !== input.defaultValue) { provider.Branches[0][name] = branchFields[name]; }
            });
        }
        var documents = JSON.parse(document.getElementById('documents-requeste-jble').value);
        form.querySelectorAll('.Mandatory').forEach(function (checkbox, index) {
            documents[index].Mandatory = checkbox.checked;
        });
        document.getElementById('updateDto').value = JSON.stringify(provider);
        document.getElementById('documents').value = JSON.stringify(documents);
        form.enctype = 'multipart/form-data';
    });

    document.querySelectorAll('.AddNewBranch').forEach(function (button) {
        button.addEventListener('click', function () {
            branches.insertBefore(template.querySelector('.singleBranch').cloneNode(true), template);
        });
    });

    document.getElementById('deactivate-all-checkbox').addEventListener('change', function (event) {
        branches.querySelectorAll(':scope > .singleBranch .branch-active').forEach(function (checkbox) {
            checkbox.checked = !event.target.checked;
        });
    });

    form.addEventListener('change', function (event) {
        if (event.target.classList.contains('Mandatory')) {
            event.target.setAttribute('active', event.target.checked);
        } else if (event.target.id === 'documentsFiles') {
            form.querySelector('.selected-file-label').textContent =
                Array.from(event.target.files).map(function (file) { return file.name; }).join(', ');
        }
    });

    // A branch's city: typing filters the list under the field, choosing an item selects it.
    form.addEventListener('input', function (event) {
        if (event.target.classList.contains('check-auto-complete')) {
            var items = event.target.parentElement.querySelector('.autocomplete-items');
            items.classList.remove('d-none');
            items.querySelectorAll('.item-auto-complete').forEach(function (item) {
                item.hidden = item.textContent.indexOf(event.target.value) < 0;
            });
        }
    });
    form.addEventListener('click', function (event) {
        if (event.target.classList.contains('item-auto-complete')) {
            var box = event.target.closest('.autocomplete');
            var select = box.parentElement.querySelector('select.branch-select');
            select.innerHTML = '';
            select.appendChild(new Option(event.target.getAttribute('data-name'), event.target.getAttribute('value'), true, true));
            box.querySelector('.check-auto-complete').value = event.target.getAttribute('data-name');
            box.querySelector('.autocomplete-items').classList.add('d-none');
        }
    });
})();
